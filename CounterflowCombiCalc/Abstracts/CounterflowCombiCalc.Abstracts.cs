namespace CounterflowCombiCalc.Abstracts
{
    using CounterflowCombiCalc.Entities.Internal;

    /// <summary>
    /// Price manager methods.
    /// </summary>
    public interface IPriceManager
    {
        /// <summary>
        /// Gets the price file path.
        /// </summary>
        /// <value>The file path.</value>
        string FilePath { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IPriceManager"/> is file loaded or not.
        /// </summary>
        /// <value><c>true</c> if file loaded; otherwise, <c>false</c>.</value>
        bool IsFileLoaded { get; }

        /// <summary>
        /// Validates the price file only in selected path.
        /// </summary>
        /// <param name="path">Price file path.</param>
        /// <returns>OperationMessage - with the operation information.</returns>
        OperationMessage ValidatePriceFile(string path);

        /// <summary>
        /// Loads the price file.
        /// </summary>
        /// <param name="path">Price file path.</param>
        /// <param name="message">OperationMessage - with the operation information.</param>
        /// <returns>License - with the loaded price file license.</returns>
        Entities.PriceLicense LoadPriceFile(string path, out OperationMessage message);

        /// <summary>
        /// Gets the license information.
        /// </summary>
        /// <param name="message">OperationMessage - with the operation information.</param>
        /// <returns>License - with the loaded price file license.</returns>
        Entities.PriceLicense GetLicenseInformation(out OperationMessage message);
    }
}
