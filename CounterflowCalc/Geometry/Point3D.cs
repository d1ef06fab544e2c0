/*
 * Represents a labelled point in three-dimensional space, declared internal in the Geometry
 * namespace, so only code within this assembly can use it. Each coordinate is a double read and
 * written directly through its property with no range checks, so NaN, infinities and negative
 * values are stored as given. The class does no distance or transform math; it only holds a label
 * and three coordinates.
 */
namespace Geometry
{
    /// <summary>
    /// Точка в пространстве
    /// </summary>
    internal sealed class Point3D
    {
        #region Fields

        /// <summary>
        /// The label starts as null and the coordinates at 0.0, so a new point sits at the origin
        /// with no label until its setters run.
        /// </summary>
        private string label;
        private double x;
        private double y;
        private double z;

        #endregion


        #region Properties

        /// <summary>
        /// Метка
        /// </summary>
        public string Label
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.label;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.label = value;
            }
        }

        /// <summary>
        /// Координата X
        /// </summary>
        public double X
        {
            // X, Y and Z do not depend on each other; setting one coordinate leaves the other two
            // unchanged.
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.x;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.x = value;
            }
        }

        /// <summary>
        /// Координата Y
        /// </summary>
        public double Y
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.y;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.y = value;
            }
        }

        /// <summary>
        /// Координата Z
        /// </summary>
        public double Z
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.z;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.z = value;
            }
        }


        #endregion
    }
}
