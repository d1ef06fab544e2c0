// Stand-in for the ALGLIB interpolation routines called by QuavaVio (002): trilinear and
// bilinear interpolation of vector values on a rectangular grid. As in ALGLIB, the values are
// stored with the first coordinate running fastest: F[D*(N*(M*k+j)+i)+q] for x[i], y[j], z[k]
// (and F[D*(N*j+i)+q] in two dimensions). Points outside the grid are extrapolated linearly
// from the edge cell.
using System;

public static class alglib
{
    public class spline2dinterpolant
    {
        internal double[] x, y, f;
        internal int d;
    }

    public class spline3dinterpolant
    {
        internal double[] x, y, z, f;
        internal int d;
    }

    public static void spline2dbuildbilinearv(double[] x, int n, double[] y, int m, double[] f, int d, out spline2dinterpolant c)
    {
        c = new spline2dinterpolant { x = x[..n], y = y[..m], f = f, d = d };
    }

    public static void spline3dbuildtrilinearv(double[] x, int n, double[] y, int m, double[] z, int l, double[] f, int d, out spline3dinterpolant c)
    {
        c = new spline3dinterpolant { x = x[..n], y = y[..m], z = z[..l], f = f, d = d };
    }

    public static void spline2dcalcv(spline2dinterpolant c, double x, double y, out double[] f)
    {
        int n = c.x.Length;
        Cell(c.x, x, out int i, out double u);
        Cell(c.y, y, out int j, out double v);
        f = new double[c.d];
        for (int q = 0; q < c.d; q++)
        {
            Func<int, int, double> at = (a, b) => c.f[c.d * (n * (j + b) + i + a) + q];
            f[q] = (1 - v) * ((1 - u) * at(0, 0) + u * at(1, 0)) + v * ((1 - u) * at(0, 1) + u * at(1, 1));
        }
    }

    public static void spline3dcalcv(spline3dinterpolant c, double x, double y, double z, out double[] f)
    {
        int n = c.x.Length, m = c.y.Length;
        Cell(c.x, x, out int i, out double u);
        Cell(c.y, y, out int j, out double v);
        Cell(c.z, z, out int k, out double w);
        f = new double[c.d];
        for (int q = 0; q < c.d; q++)
        {
            Func<int, int, int, double> at = (a, b, e) => c.f[c.d * (n * (m * (k + e) + j + b) + i + a) + q];
            double near = (1 - v) * ((1 - u) * at(0, 0, 0) + u * at(1, 0, 0)) + v * ((1 - u) * at(0, 1, 0) + u * at(1, 1, 0));
            double far = (1 - v) * ((1 - u) * at(0, 0, 1) + u * at(1, 0, 1)) + v * ((1 - u) * at(0, 1, 1) + u * at(1, 1, 1));
            f[q] = (1 - w) * near + w * far;
        }
    }

    /// <summary>
    /// The grid cell holding t (the edge cell outside the grid) and t's fraction across it.
    /// </summary>
    private static void Cell(double[] grid, double t, out int index, out double fraction)
    {
        index = 0;
        while (index < grid.Length - 2 && t > grid[index + 1])
            index++;
        fraction = (t - grid[index]) / (grid[index + 1] - grid[index]);
    }
}
