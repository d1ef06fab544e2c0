using System;
using CounterflowCalc.Entities;

namespace CounterflowCalc.Abstracts
{
	///<summary>
	///IPriceManager is the interface needed to implements a price manager module
	///The price file is protected by a license file
	///</summary>
	public interface IPriceManager
	{
		///<summary>
		///Returns the Filepath where the price file is located.
		///</summary>
		string FilePath { get; }

		///<summary>
		///Returns true if the priceAndLicense file has been loaded successfully.
		///</summary>
		bool IsFileLoaded { get; }

		///<summary>
		///Validates the selected file and returns a status Object with the
		///validation information.
		///</summary>
		///<param name="path">The path to the priceAndLicense file.</param>
		OperationMessage ValidatePriceFile(string path);

		///<summary>
		///Load the selected priceAndLicense file.
		///</summary>
		///<param name="path">The path to the price file.</param>
		///<param name="message">
		///This object will record all information related with the load operation.
		///</param>
		PriceLicense LoadPriceFile(string path, out OperationMessage message);

		///<summary>
		///Get the License information associated with the loaded price file.
		///</summary>
		///<param name="message">A status variable.</param>
		PriceLicense GetLicenseInformation(out OperationMessage message);

	}
}
