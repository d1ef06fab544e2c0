namespace DALBEBEX.Entities
{
    /// <summary>
    /// Sealed holder for fixed design constants; every member is const, so changing a value needs
    /// callers recompiled.
    /// </summary>
    public sealed class Constants
    {
        #region  Constant
        /// <summary>
        /// Расстояние между пластинами в мм
        /// </summary>
        public const double PLATES_DISTANCE = 2.1;
        #endregion
    }
}
