using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DALBEBEX.Abstracts;
using DALBEBEX.Entities;
using DALBEBEX.Entities.Xml;
using DALBEBEX.Enums;
using ModelPriceMapping;

namespace Licensing
{
    /// <summary>
    /// Holds the loaded licence file: the customer's licence, its validity period and the model
    /// prices. With nothing loaded it answers with a non-error message and no licence or price; a
    /// malformed or expired licence is refused and yields neither.
    /// </summary>
    internal sealed class CounterflowCombiLicenceProvider : ICounterflowCombiLicenceProvider
    {
        private string path;
        private XmlCustomerData customerData;

        public string Path
        {
            get { return path; }
        }

        public bool IsLoaded
        {
            get { return customerData != null; }
        }

        public string LicenseFileExtension
        {
            get { return ".xml"; }
        }

        public event LicenseFileUpdatedEventHandler OnLicenseFileUpdated;

        /// <summary>
        /// Reads the file into XmlCustomerData, its elements named as the properties. A file that
        /// can't be read or has expired is refused, and the provider stays unloaded.
        /// </summary>
        public EvneTiaLicenseInfo Load(string path, out EvneTiaOperationMessage message)
        {
            Remove();
            XmlCustomerData data;
            try
            {
                XElement root = XDocument.Load(path).Root;
                data = new XmlCustomerData
                {
                    License = root.Element("License").Value,
                    BeginDate = root.Element("BeginDate").Value,
                    EndDate = root.Element("EndDate").Value,
                    ModelsPrice = root.Element("ModelsPrice").Elements().Select(item => new XmlCounterflowCombiModelPrice
                    {
                        Type = item.Element("Type").Value,
                        Width = double.Parse(item.Element("Width").Value, CultureInfo.InvariantCulture),
                        Price = double.Parse(item.Element("Price").Value, CultureInfo.InvariantCulture)
                    }).ToArray()
                };
            }
            catch (Exception ex)
            {
                message = Refused("The licence file can't be read: " + ex.Message);
                return null;
            }
            if (data.IsExpired)
            {
                message = Refused("The licence expired on " + data.EndDate + ".");
                return null;
            }
            this.path = path;
            customerData = data;
            EvneTiaLicenseInfo info = Get(out message);
            if (OnLicenseFileUpdated != null)
                OnLicenseFileUpdated(this, new LicenseFileUpdatedEventArgs(path, info));
            return info;
        }

        public EvneTiaLicenseInfo Get(out EvneTiaOperationMessage message)
        {
            if (!Check(out message))
                return null;
            return new EvneTiaLicenseInfo { License = customerData.License, BeginDateTime = customerData.BeginDateTime, EndDateTime = customerData.EndDateTime };
        }

        public void Remove()
        {
            bool wasLoaded = IsLoaded;
            path = null;
            customerData = null;
            if (wasLoaded && OnLicenseFileUpdated != null)
                OnLicenseFileUpdated(this, new LicenseFileUpdatedEventArgs(null, null));
        }

        /// <summary>
        /// The price of the model, with "(EP)" after the name for gold epoxy as in the description
        /// code, at the smallest listed width that the block width does not exceed.
        /// </summary>
        internal PriceItem GetModelPrice(double width, string name, MaterialType material, out EvneTiaOperationMessage message)
        {
            if (!Check(out message))
                return null;
            string type = material == MaterialType.GOLD_EPOXY ? name + "(EP)" : name;
            XmlCounterflowCombiModelPrice price = customerData.ModelsPrice
                .Where(item => type.Equals(item.Type) && item.Width >= width)
                .OrderBy(item => item.Width)
                .FirstOrDefault();
            if (price == null)
            {
                message = new EvneTiaOperationMessage { Code = MessageCode.CCEC_MESSAGE_CODE_5, IsError = false, Message = "The licence lists no price for " + type + "." };
                return null;
            }
            return new PriceItem(price);
        }

        /// <summary>
        /// False with a non-error message when nothing is loaded, and with an error when the
        /// loaded licence has expired since.
        /// </summary>
        private bool Check(out EvneTiaOperationMessage message)
        {
            message = null;
            if (customerData == null)
                message = new EvneTiaOperationMessage { Code = MessageCode.CCEC_MESSAGE_CODE_4, IsError = false, Message = "No licence is loaded." };
            else if (customerData.IsExpired)
                message = Refused("The licence expired on " + customerData.EndDate + ".");
            return message == null;
        }

        private static EvneTiaOperationMessage Refused(string text)
        {
            return new EvneTiaOperationMessage { Code = MessageCode.CCEC_MESSAGE_CODE_6, IsError = true, Message = text };
        }
    }
}
