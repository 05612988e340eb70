namespace GalnoRas.Metadata.Xmp.Schemas.XmpRM
{
    using System;
    using GalnoRas.Metadata.Xmp.Types;
    using GalnoRas.Metadata.Xmp.Types.Basic;

    /// <summary>
    /// XMP to store a Rights Management in Digital Assets.
    /// </summary>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/ReadXmpData.cs" region="ReadXmpTemplates" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/SaveReadAndRemoveXmpData.cs" region="ReadXmpTemplate" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/RemoveXmpData.cs" region="RemoveXmpTemplate" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/ChangeXmpData.cs" region="ChangeXmpTemplate" lang="C#"/>
    /// </example>
    public sealed class XmpRightsManagementPackage : XmpPackage
    {
        #region Inherited methods

        /// <summary>
        /// Add value in XMP container
        /// </summary>
        /// <param name="key">PropertyExtended name or sheme</param>
        /// <param name="value">PropertyExtended value</param>
        /// <exception cref="ArgumentNullException">Key can not be null.</exception>
        public override void AddValue(string key, string value)
        {
            // Empty keys are rejected along with null, both as ArgumentNullException, before
            // ToLower could run on a null reference.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "Key argument can not be null.");
            }

            // A case label only matches when its constant is all lowercase. The key is stored as
            // given.
            switch (key.ToLower())
            {
                case XmpRightsManagementPackageProperties.Marked:
                    // Parsed through XmpBoolean(string). A null or empty value throws
                    // ArgumentNullException, and text that bool.TryParse rejects throws
                    // ArgumentException. Values such as "TRUE" or " true " are accepted.
                    SetXmpTypeValue(key, new XmpBoolean(value));
                    break;
                case XmpRightsManagementPackageProperties.UsageTerms:
                    base.AddValue(key, value);
                    break;
                default:
                    base.AddValue(key, value);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// A web URL including a certificate id that can be used to retrieve more information about the rights/licensing status of the resource.
        /// </summary>
        public void SetCertificate(string certificate)
        {
            SetXmpTypeValue(XmpRightsManagementPackageProperties.Certificate, new XmpText(certificate));
        }

        /// <summary>
        /// A value of true indicates that this file has been marked as suitable for rights management.
        /// </summary>
        public void SetMarkedAsRightManagement(bool value)
        {
            SetXmpTypeValue(XmpRightsManagementPackageProperties.Marked, new XmpBoolean(value));
        }

        /// <summary>
        /// An unordered array specifying the legal owner(s) of a resource.
        /// </summary>
        public void SetOwners(string[] owners)
        {
            // Written as an unordered array, so the order of the owners carries no meaning.
            XmpArray owner = new XmpArray(XmpArrayType.UNORDERED, owners);
            this.SetXmpValue(XmpRightsManagementPackageProperties.Owner, owner);
        }

        /// <summary>
        /// This element provides an alt array of text alternatives.
        /// </summary>
        public void SetUsageTerms(LangAlt usageTerms)
        {
            // A null LangAlt is rejected here before it reaches SetXmpValue.
            if (usageTerms == null)
            {
                throw new ArgumentNullException("usageTerms");
            }

            // The LangAlt itself is stored, keeping all of its language alternatives rather than
            // flattening them to text.
            this.SetXmpValue(XmpRightsManagementPackageProperties.UsageTerms, usageTerms);
        }

        /// <summary>
        /// A URL that points to a web page that describes the rights ownership statement for this resource.
        /// </summary>
        public void SetWebStatement(string webStatementUrl)
        {
            SetXmpTypeValue(XmpRightsManagementPackageProperties.WebStatement, new XmpText(webStatementUrl));
        }
    }
}
