/*
 * Checks an XML price file's signature, remembers the file once it passes, and answers license and
 * unit-price queries from it. Each public method hands off to a private worker, and every worker
 * calls validateFormatFileAndSignature again before reading, so the file on disk is re-checked on
 * every query. The path field is the only shared state: loadPriceFile sets it after a successful
 * check, and GetLicenseInformation and GetUnitPrice read it. The workers catch exceptions and
 * report them as message code 6, returning 0 or null as the result.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using CounterflowCombiCalc.Abstracts;
using CounterflowCombiCalc.Entities;
using CounterflowCombiCalc.Entities.Internal;
using CounterflowCombiCalc.Enums;
using HashUtilities;
using OperationMessages;
using Ranges;

namespace PriceFileManagement
{
    internal sealed class PriceFileManager : IPriceManager
    {
        #region Atributte
        private readonly OperationMessageCatalog messageManager;
        /// <summary>
        /// Null until loadPriceFile accepts a file and never cleared afterwards, so a later failing
        /// load leaves the previously accepted file in use.
        /// </summary>
        private string path;

        public string FilePath
        {
            get { return path; }
        }

        /// <summary>
        /// Only tests that a path is stored; it does not check that the file still exists or still
        /// validates.
        /// </summary>
        public bool IsFileLoaded
        {
            get { return !string.IsNullOrEmpty(path); }
        }
        #endregion

        #region Constructor

        internal PriceFileManager()
        {
            messageManager = new OperationMessageCatalog();
            path = null;
        }
        #endregion

        #region Implements

        public OperationMessage ValidatePriceFile(string filePath)
        {
            return validateFormatFileAndSignature(filePath);
        }

        public PriceLicense LoadPriceFile(string filePath, out OperationMessage operation)
        {
            return loadPriceFile(filePath, out operation);
        }

        /// <summary>
        /// Reads the stored path, so before a successful LoadPriceFile this returns null with code
        /// 4.
        /// </summary>
        public PriceLicense GetLicenseInformation(out OperationMessage operation)
        {
            return getLicenseInformation(path, out operation);
        }

        public double GetUnitPrice(string assembly, double atCallAtTime, out OperationMessage operation)
        {
            return getPriceService(assembly, atCallAtTime, out operation);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Walks the price rows in file order and returns the Maximum column of the row that covers
        /// atCallAtTime for the assembly. A row covers the value when its label matches, its
        /// Minimum is at most atCallAtTime, and the next row starts above atCallAtTime, has another
        /// label, or does not exist. With rows A (min 0, max 2.5) and A (min 100, max 2.0), a value
        /// of 150 passes over the first row because 150 is not below the next Minimum of 100, and
        /// returns 2.0 from the second.
        /// </summary>
        private double getPriceService(string assembly, double atCallAtTime, out OperationMessage operation)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return 0;
                }
                using (var dataSet = new DataSet())
                {
                    // The stored file is re-validated on each call, so a file whose signature no
                    // longer matches is rejected here.
                    var operationv = validateFormatFileAndSignature(path);
                    if (operationv.IsError)
                    {
                        operation = operationv;
                        return 0;
                    }
                    // A DTD in the file makes the reader throw, which the outer catch reports as
                    // code 6, and no resolver is set for external resources.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (var reader = XmlReader.Create(path, settings))
                    {
                        dataSet.ReadXml(reader, XmlReadMode.Auto);
                    }
                    // Only the first inferred table is used; columns 0 to 3 are read as label,
                    // Minimum, Maximum and Tolerance.
                    var dataRowCollection = dataSet.Tables[0].Rows;
                    // Line counter for the per-row checksum; it starts at 100 and is incremented
                    // before each row, so the first row uses 101, and it advances for skipped rows
                    // too.
                    var countLine = 100;
                    var item = new RangeSettings();
                    var itemNext = new RangeSettings();
                    for (var i = 0; i < dataRowCollection.Count; i++)
                    {
                        // Both holders are recreated per row so values from an earlier row never
                        // reach this row's match test.
                        item = new RangeSettings();
                        itemNext = new RangeSettings();
                        countLine++;
                        if (!ReferenceEquals(dataRowCollection[i].ItemArray, null))
                        {
                            // Rows with an empty label, Minimum, Maximum or Tolerance are skipped
                            // without a checksum test.
                            if (!dataRowCollection[i].ItemArray.Length.Equals(0) &&
                                !ReferenceEquals(dataRowCollection[i].ItemArray[0], null) &&
                                !string.IsNullOrEmpty(dataRowCollection[i].ItemArray[0].ToString()) &&
                                !ReferenceEquals(dataRowCollection[i].ItemArray[1], null) &&
                                !string.IsNullOrEmpty(dataRowCollection[i].ItemArray[1].ToString()) &&
                                !ReferenceEquals(dataRowCollection[i].ItemArray[2], null) &&
                                !string.IsNullOrEmpty(dataRowCollection[i].ItemArray[2].ToString()) &&
                                !ReferenceEquals(dataRowCollection[i].ItemArray[3], null) &&
                                !string.IsNullOrEmpty(dataRowCollection[i].ItemArray[3].ToString()))
                            {
                                //read line of price
                                try
                                {
                                    item.SetLabel(dataRowCollection[i].ItemArray[0].ToString());
                                    item.SetMinimum(double.Parse(dataRowCollection[i].ItemArray[1].ToString(),
                                        CultureInfo.InvariantCulture));
                                    item.SetMaximum(double.Parse(dataRowCollection[i].ItemArray[2].ToString(),
                                        CultureInfo.InvariantCulture));
                                    item.SetTolerance(double.Parse(dataRowCollection[i].ItemArray[3].ToString(),
                                        CultureInfo.InvariantCulture));
                                    //read next line
                                    if (i != dataRowCollection.Count - 1)
                                    {
                                        // The following row is parsed so it can bound the current
                                        // row's range; for the last row itemNext is the fresh
                                        // instance from the loop start, whose label the match test
                                        // checks with IsNullOrEmpty.
                                        itemNext = new RangeSettings();
                                        itemNext.SetLabel(dataRowCollection[i + 1].ItemArray[0].ToString());
                                        itemNext.SetMinimum(double.Parse(dataRowCollection[i + 1].ItemArray[1].ToString(),
                                            CultureInfo.InvariantCulture));
                                        itemNext.SetMaximum(double.Parse(dataRowCollection[i + 1].ItemArray[2].ToString(),
                                            CultureInfo.InvariantCulture));
                                        itemNext.SetTolerance(double.Parse(dataRowCollection[i + 1].ItemArray[3].ToString(),
                                            CultureInfo.InvariantCulture));
                                    }
                                }
                                catch
                                {
                                    // A parse failure in either the current or the following row
                                    // skips the current row without a checksum error.
                                    continue;
                                }

                                // The Tolerance column must equal the rounded sum of the line
                                // counter, Maximum and rounded Minimum. For the first row with
                                // Minimum 0 and Maximum 2.5 the sum is 101 + 2.5 + 0 = 103.5,
                                // which Math.Round (round half to even) makes 104, so Tolerance
                                // must be 104.
                                var sum = (countLine + item.GetMaximum() + Math.Round(item.GetMinimum()));
                                var sumA = Math.Round(sum);
                                // The first row failing this test ends the lookup with code 5 even
                                // if a later row would match; rows after the matching row are not
                                // tested.
                                if (!sumA.Equals(item.GetTolerance()))
                                {
                                    operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_5);
                                    return 0;
                                }

                                //check if file has assembly with this name and calls limit is included
                                if (item.GetLabel().Equals(assembly) && item.GetMinimum() <= atCallAtTime)
                                {
                                    //if next line's minimum is higher or next line belongs to another assembly
                                    if (atCallAtTime < itemNext.GetMinimum() || string.IsNullOrEmpty(itemNext.GetLabel()) ||
                                        !itemNext.GetLabel().Equals(assembly))
                                    {
                                        operation = null;
                                        return item.GetMaximum();
                                    }
                                }
                            }
                        }
                    }


                    // Reached when no row covers the requested assembly and value, which gives the
                    // same code 5 as a checksum failure.
                    operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_5);
                    return 0;
                }
            }
            catch (Exception)
            {
                // Exceptions such as an empty table list or a row with fewer than four columns end
                // here with a 0 price.
                operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                return 0;
            }
        }

        /// <summary>
        /// Validates before storing the path, so path only receives a file that passed the
        /// signature check; the returned license comes from a second validation and read of the
        /// same file.
        /// </summary>
        private PriceLicense loadPriceFile(string filePath, out OperationMessage operation)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return null;
                }
                var v = validateFormatFileAndSignature(filePath);
                if (v.IsError)
                {
                    operation = v;
                    return null;
                }
                path = filePath;
                return getLicenseInformation(filePath, out operation);
            }
            catch (Exception)
            {
                operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                return null;
            }
        }

        /// <summary>
        /// Re-validates the file, then reads Company/Users/Username as the license user name. A
        /// missing element makes Element return null and the chained access throw, which the catch
        /// turns into code 6.
        /// </summary>
        private PriceLicense getLicenseInformation(string filePath, out OperationMessage operation)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_4);
                    return null;
                }
                var v = validateFormatFileAndSignature(filePath);
                if (v.IsError)
                {
                    operation = v;
                    return null;
                }
                var xml = XDocument.Load(filePath);
                var user = xml.Element("Company").Element("Users").Element("Username").Value;
                operation = new OperationMessage {IsError = false, Message = "OK"};
                return new PriceLicense {UserName = user};
            }
            catch (Exception)
            {
                operation = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                // The catalog message is set to an error state here, as in
                // validateFormatFileAndSignature.
                operation.IsError = true;
                return null;
            }
        }

        /// <summary>
        /// Accepts the file only when UserKey and the MethodName value are both non-empty and the
        /// value equals ComputeHash2 of the key written twice in a row; for key K the hashed text
        /// is KK. Any of these conditions failing gives the same modified-file message.
        /// </summary>
        private OperationMessage validateFormatFileAndSignature(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return new OperationMessage
                    {
                        IsError = true,
                        Message = "Error internal."
                    };
                }
                // Unreadable XML or a missing element on either path throws and is reported
                // through the catch below as code 6.
                var xml = XDocument.Load(filePath);
                var key = xml.Element("Company").Element("Users").Element("UserKey").Value;
                var method = xml.Element("CryptoMethod").Element("MethodName").Element("Value").Value;
                var security = new HashCalculator();
                var salt = security.ComputeHash2(string.Format("{0}{1}", key, key));
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(method) || !salt.Equals(method))
                {
                    return new OperationMessage
                    {
                        IsError = true,
                        Message = "Licence or file modify."
                    };
                }
                return new OperationMessage
                {
                    IsError = false,
                    Message = "File validate."
                };
            }
            catch
            {
                var v = messageManager.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_6);
                v.IsError = true;
                return v;
            }
        }

        #endregion
    }
}
