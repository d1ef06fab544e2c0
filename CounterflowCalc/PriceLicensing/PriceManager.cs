// PriceManager.cs
// Implementació de IPriceManager
using System;
using System.Data; // Per DataSet, DataTable, DataRow
using System.Globalization; // Per CultureInfo
using System.Runtime.CompilerServices; // Per MethodImplOptions
using System.Xml; // Per XmlReader, XmlReaderSettings
using System.Xml.Linq; // Per XDocument, XElement
using CounterflowCalc.Enums; // Per MessageCode
using CounterflowCalc.Entities; // Per OperationMessage, PriceLicense
using CounterflowCalc.Abstracts; // Per IPriceManager, IMessageManager
using Internal; // Per InitHelper
using Geometry; // Per Point3D
using MessageRegistry; // Per MessageRegistry2

namespace PriceLicensing
{
    /// <summary>
    /// Holds at most one price file path at a time. Every price or license query reads and
    /// validates that file from disk again; nothing from it is cached.
    /// </summary>
    internal sealed class PriceManager : IPriceManager
    {
        private readonly MessageRegistry2 _messageManager;
        /// <summary>
        /// Set only by _LoadPriceFile, and only after the file passes validation. Until then it is
        /// null, so IsFileLoaded is false and GetPrice and GetLicenseInformation return message
        /// code 4.
        /// </summary>
        private string _currentPriceFilePath;
        public string FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _currentPriceFilePath; }
        }

        public bool IsFileLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !string.IsNullOrEmpty(_currentPriceFilePath); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PriceManager() // Constructor
        {
            // Runs before the message registry is built, so its setup is in place before the first
            // message lookup.
            Internal.InitHelper.RunInitialization();
            _messageManager = new MessageRegistry.MessageRegistry2(); // Instanciar el gestor de missatges
            _currentPriceFilePath = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OperationMessage ValidatePriceFile(string filePath)
        {
            // Reutilitzem la lògica refactoritzada
            return _ValidatePriceFile(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriceLicense LoadPriceFile(string filePath, out OperationMessage message)
        {
            return _LoadPriceFile(filePath, out message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriceLicense GetLicenseInformation(out OperationMessage message)
        {
             // Passes the stored path. Before a successful LoadPriceFile this takes the empty-path
             // branch and returns null with message code 4.
             return _GetLicenseInformation(_currentPriceFilePath, out message);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetPrice(string countryCode, double consumption, out OperationMessage message)
        {
            return _GetPrice(countryCode, consumption, out message);
        }

        /// <summary>
        /// On success returns the matching row's Y value with a null message. Otherwise returns 0
        /// with a message: code 4 if no file is loaded, the validation result if validation fails,
        /// code 5 for a row checksum mismatch or no matching row, and code 6 for any exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double _GetPrice(string countryCode, double consumption, out OperationMessage message)
        {
            try
            {
                if (string.IsNullOrEmpty(_currentPriceFilePath))
                {
                    message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return 0;
                }

                using (DataSet ds = new DataSet())
                {
                    // The file is validated again on every call, so a file changed on disk after
                    // loading is rejected here before its rows are used.
                    OperationMessage valMessage = _ValidatePriceFile(_currentPriceFilePath); // Assegurar que la darrera validació de checksum está OK
                    if (valMessage.IsError) {
                         message = valMessage; return 0;
                    }
                    XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    using (XmlReader reader = XmlReader.Create(_currentPriceFilePath, readerSettings))
                    {
                        // Auto mode infers the schema. Only the first table is used below, and in
                        // each row the first four columns are read as label, X, Y and Z.
                        ds.ReadXml(reader, XmlReadMode.Auto);
                    }

                    DataRowCollection rows = ds.Tables[0].Rows;
                    // Row counter used in the per-row checksum. It is incremented before the
                    // empty-row check, so the first row uses 101 and the second 102, and skipped
                    // rows still advance it.
                    int numberLevels = 100; 
                    for (int i = 0; i < rows.Count; i++)
                    {
                        Point3D currentData = new Point3D();
                        Point3D nextData = new Point3D();

                        numberLevels++;
                        // A row with any of its first four columns null or empty is skipped
                        // without a checksum check.
                        if (rows[i].ItemArray == null || 
                            rows[i].ItemArray.Length == 0 || 
                            rows[i].ItemArray[0] == null || string.IsNullOrEmpty(rows[i].ItemArray[0].ToString()) ||
                            rows[i].ItemArray[1] == null || string.IsNullOrEmpty(rows[i].ItemArray[1].ToString()) || 
                            rows[i].ItemArray[2] == null || string.IsNullOrEmpty(rows[i].ItemArray[2].ToString()) || 
                            rows[i].ItemArray[3] == null || string.IsNullOrEmpty(rows[i].ItemArray[3].ToString()))
                            continue;
                        // A row whose values fail to parse is also skipped. The next row is parsed
                        // too, so the current row knows where its band ends.
                        try
                        {
                            currentData.Label = rows[i].ItemArray[0].ToString();
                            currentData.X = double.Parse(rows[i].ItemArray[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            currentData.Y = double.Parse(rows[i].ItemArray[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            currentData.Z = double.Parse(rows[i].ItemArray[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);

                            // The last row has no next row, so nextData keeps the values it was
                            // constructed with.
                            if (i != rows.Count - 1) {
                                nextData.Label = rows[i+1].ItemArray[0].ToString();
                                nextData.X = double.Parse(rows[i+1].ItemArray[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                nextData.Y = double.Parse(rows[i+1].ItemArray[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                nextData.Z = double.Parse(rows[i+1].ItemArray[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                        } catch {continue;}
                        // Z must equal round(counter + Y + round(X)). Example: on the first row
                        // the counter is 101; with X 2.6 and Y 10.25 this gives round(101 + 10.25
                        // + 3) = round(114.25) = 114, so Z must be 114. One mismatch stops the
                        // whole lookup with code 5.
                        double calculatedChecksum = Math.Round(numberLevels + currentData.Y + Math.Round(currentData.X));
                        if (!calculatedChecksum.Equals(currentData.Z)) {
                            message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_5);
                            return 0;
                        }

                        // Rows are expected in ascending X within each country. A row matches when
                        // its X is at or below the consumption and either the consumption is below
                        // the next row's X or the next row's label is empty or different. Example:
                        // for rows ES 0, ES 100, FR 0 and consumption 150, the first ES row fails
                        // because 150 is not below 100, and the second ES row matches because the
                        // next row is FR.
                        if (currentData.Label.Equals(countryCode) && currentData.X <= consumption) {
                            if (consumption < nextData.X || string.IsNullOrEmpty(nextData.Label) || !nextData.Label.Equals(countryCode)) {
                                message = null;
                                return currentData.Y;
                            }
                        }
                    }
                    // Reached when no row matched. It gives the same code 5 as a checksum
                    // mismatch.
                    message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_5);
                    return 0;
                }
            }
            catch (Exception) {
                // Covers unreadable XML, a file with no table, and rows with fewer than four
                // columns.
                message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                return 0;
            }
        }

        /// <summary>
        /// Validates before storing the path, so a file that fails validation leaves any previously
        /// loaded path in place. _GetLicenseInformation then validates the file a second time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private PriceLicense _LoadPriceFile(string filePath, out OperationMessage message)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return null;
                }
                OperationMessage validationInternal = _ValidatePriceFile(filePath);
                if (validationInternal.IsError) {
                    message = validationInternal;
                    return null;
                }

                // The path is stored before the license data is read. If that read then fails, the
                // file still counts as loaded for GetPrice.
                _currentPriceFilePath = filePath;
                // Proceeding to get license information, GetLicenseInformation handles _ValidatePriceFile again
                return _GetLicenseInformation(filePath, out message);
            }
            catch (Exception) {
                message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                return null;
            }
        }

        /// <summary>
        /// Returns a license holding only the user name, read from a fixed three-level element path
        /// under the root. A missing element throws and ends in code 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private PriceLicense _GetLicenseInformation(string filePath, out OperationMessage message)
        {
            try
            {
                 if (string.IsNullOrEmpty(filePath))
                {
                    message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return null;
                }
                OperationMessage validationResult = _ValidatePriceFile(filePath);
                if (validationResult.IsError)
                {
                    message = validationResult;
                    return null;
                }
                XDocument xmlDoc = XDocument.Load(filePath); // filePath está validat per no ser nu o buit.
                string userName = xmlDoc.Element(ResourceStrings.ResourceStrings.GetString(5296)).Element(ResourceStrings.ResourceStrings.GetString(5332)).Element(ResourceStrings.ResourceStrings.GetString(5348)).Value;
                message = new OperationMessage { IsError = false, Message = ResourceStrings.ResourceStrings.GetString(5366) };
                return new PriceLicense { UserName = userName };
            }
            catch (Exception) {
                message = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                // IsError is set on the object the registry returned, so the failure is flagged
                // whatever that entry holds.
                message.IsError = true; // Ensure IsError is true on catch
                return null;
            }
        }

        /// <summary>
        /// Returns a message in every case instead of throwing. IsError is true for an empty path,
        /// a load or structure failure, an empty input or checksum value, or a hash mismatch;
        /// otherwise it is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private OperationMessage _ValidatePriceFile(string filePath)
        {
             try {
                if (string.IsNullOrEmpty(filePath))
                {
                    return new OperationMessage { IsError = true, Message = ResourceStrings.ResourceStrings.GetString(5434) };
                }
                XDocument xmlDoc = XDocument.Load(filePath);
                string inputInformation = xmlDoc.Element(ResourceStrings.ResourceStrings.GetString(5512)).Element(ResourceStrings.ResourceStrings.GetString(5548)).Element(ResourceStrings.ResourceStrings.GetString(5564)).Value;
                // Both values come from three-level element paths under the root. A missing
                // element throws a null reference, which lands in the catch below.
                string checksum = xmlDoc.Element(ResourceStrings.ResourceStrings.GetString(5582)).Element(ResourceStrings.ResourceStrings.GetString(5618)).Element(ResourceStrings.ResourceStrings.GetString(5634)).Value;
                // The hash input is a format string with the same input text passed as both
                // arguments. The result must equal the stored checksum exactly, since
                // string.Equals compares ordinally and case-sensitively.
                string calculatedChecksum = new HashUtilities.HashCalculator().ComputeHash2(String.Format(ResourceStrings.ResourceStrings.GetString(5640), inputInformation, inputInformation));
                if (string.IsNullOrEmpty(inputInformation) || string.IsNullOrEmpty(checksum) || !calculatedChecksum.Equals(checksum))
                {
                    return new OperationMessage { IsError = true, Message = ResourceStrings.ResourceStrings.GetString(5658) };
                }
                return new OperationMessage { IsError = false, Message = ResourceStrings.ResourceStrings.GetString(5798) };
            }
            catch { // Catches XML loading errors, null reference errors if structure is wrong etc.
                 // As in _GetLicenseInformation, the registry's object is marked as an error in
                 // place before it is returned.
                 OperationMessage msg = _messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                 msg.IsError = true;
                 return msg;
            }
        }
    }
}
