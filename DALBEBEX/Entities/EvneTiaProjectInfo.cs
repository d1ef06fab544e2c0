namespace DALBEBEX.Entities
{
    /// <summary>
    /// Project the selection belongs to; the calculator copies it from the input to the result.
    /// </summary>
    public class EvneTiaProjectInfo
    {
        public string Name { get; set; }

        public string Customer { get; set; }
    }
}
