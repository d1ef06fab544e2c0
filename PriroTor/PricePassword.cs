namespace PriroTor
{
    /// <summary>
    /// The price code decides whether a price is given and how the coefficient is scaled.
    /// </summary>
    public class PricePassword
    {
        public string PriceCode { get; set; }
        public double PriceCoefficient { get; set; }
    }
}
