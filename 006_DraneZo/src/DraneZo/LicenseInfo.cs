/*
 * Holds license details as read-only public properties, each paired with an internal setter, so
 * only code in this assembly can fill an instance, and only that code can construct one. The
 * strings stay null and both dates stay at DateTime.MinValue until their setters run.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    public class LicenseInfo
    {
        private string emailTo;
        private string licensedTo;
        private string licenseType;
        private string licenseNote;
        /// <summary>
        /// The constructor starts this as an empty list, so Products is non-null unless SetProducts
        /// is given null.
        /// </summary>
        private List<string> products;
        private string editionType;
        private DateTime subscriptionExpiry;
        private DateTime licenseExpiry;

        internal LicenseInfo()
        {
            SetProducts(new List<string>());
        }

        public string EmailTo
        {
            get { return emailTo; }
        }

        internal void SetEmailTo(string value)
        {
            emailTo = value;
        }

        public string LicensedTo
        {
            get { return licensedTo; }
        }

        internal void SetLicensedTo(string value)
        {
            licensedTo = value;
        }

        public string LicenseType
        {
            get { return licenseType; }
        }

        internal void SetLicenseType(string value)
        {
            licenseType = value;
        }

        public string LicenseNote
        {
            get { return licenseNote; }
        }

        internal void SetLicenseNote(string value)
        {
            licenseNote = value;
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so a caller can add or remove entries
        /// and change what this instance reports.
        /// </summary>
        public List<string> Products
        {
            get { return products; }
        }

        /// <summary>
        /// Stores the reference as given, without copying, so later changes to the passed list show
        /// through Products.
        /// </summary>
        internal void SetProducts(List<string> value)
        {
            products = value;
        }

        public string EditionType
        {
            get { return editionType; }
        }

        internal void SetEditionType(string value)
        {
            editionType = value;
        }

        public DateTime SubscriptionExpiry
        {
            get { return subscriptionExpiry; }
        }

        internal void SetSubscriptionExpiry(DateTime value)
        {
            subscriptionExpiry = value;
        }

        public DateTime LicenseExpiry
        {
            get { return licenseExpiry; }
        }

        internal void SetLicenseExpiry(DateTime value)
        {
            licenseExpiry = value;
        }
    }
}
