namespace GalnoRas.Metadata.Xmp.Schemas.XmpMM
{
    using System;
    using GalnoRas.Metadata.Exceptions;
    using GalnoRas.Metadata.Xmp.Types.Complex.ResourceRef;
    using GalnoRas.Metadata.Xmp.Types.Derived;

    /// <summary>
    /// XMP to store media management data, such as document and instance identifiers.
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
    public sealed class XmpMediaManagementPackage : XmpPackage
    {
        #region Inherited methods

        /// <summary>
        /// Add value in XMP container
        /// </summary>
        /// <param name="key">PropertyExtended name or sheme</param>
        /// <param name="value">PropertyExtended value</param>
        /// <exception cref="NotSupportedException"><see cref="XmpMediaManagementPackageProperties.DerivedFrom"/> not currently supported.</exception>
        public override void AddValue(string key, string value)
        {
            // Here the key is matched exactly as given, with no lowering and no null check. A null
            // key matches no case and falls through to the base call, and a key that differs only
            // in case also goes to the base.
            switch (key)
            {
                case XmpMediaManagementPackageProperties.DerivedFrom:
                    // DerivedFrom holds a ResourceRef structure and has no single-string form.
                    // From a plain value it always throws, and SetDerivedFrom must be used
                    // instead.
                    throw new NotSupportedException(XmpMediaManagementPackageProperties.DerivedFrom + " not currently supported.");
                case XmpMediaManagementPackageProperties.DocumentId:
                    // String values for the identifier keys go through the string overloads below,
                    // so they are handled as GUIDs rather than plain text.
                    SetDocumentId(value);
                    break;
                case XmpMediaManagementPackageProperties.InstanceId:
                    SetInstanceId(value);
                    break;
                case XmpMediaManagementPackageProperties.RenditionOfDocumentId:
                    // SetOriginalDocumentId writes to RenditionOfDocumentId, so this key and that
                    // setter address the same property.
                    SetOriginalDocumentId(value);
                    break;
                default:
                    base.AddValue(key, value);
                    break;
            }
        }

        #endregion

        #region XmpMM properties

        /// <summary>
        /// A reference to the resource from which this one is derived. XmpMM_DerivedFrom_Url
        /// </summary>
        public void SetDerivedFrom(ResourceRef resourceRef)
        {
            // Stored as a complex value, unlike the simple typed setters in this class.
            SetXmpComplexTypeValue(XmpMediaManagementPackageProperties.DerivedFrom, resourceRef);
        }

        /// <summary>
        ///  The common identifier for all versions and renditions of a document. XmpMM_DocumentId_Url
        /// </summary>
        public void SetDocumentId(Guid guid)
        {
            SetXmpTypeValue(XmpMediaManagementPackageProperties.DocumentId, new XmpGuid(guid));
        }

        /// <summary>
        ///  The common identifier for all versions and renditions of a document. XmpMM_DocumentId_Url
        /// </summary>
        public void SetDocumentId(string guid)
        {
            // The text is passed on unparsed, and turning it into a GUID is left to
            // SetXmpGuidValue.
            SetXmpGuidValue(XmpMediaManagementPackageProperties.DocumentId, guid);
        }

        /// <summary>
        /// An identifier for a specific incarnation of a document, updated each time a file is saved. XmpMM_InstanceId_Url
        /// </summary>
        public void SetInstanceId(Guid guid)
        {
            SetXmpTypeValue(XmpMediaManagementPackageProperties.InstanceId, new XmpGuid(guid));
        }

        /// <summary>
        /// An identifier for a specific incarnation of a document, updated each time a file is saved. XmpMM_InstanceId_Url
        /// </summary>
        public void SetInstanceId(string guid)
        {
            SetXmpGuidValue(XmpMediaManagementPackageProperties.InstanceId, guid);
        }

        /// <summary>
        /// The common identifier for the original resource from which the current resource is derived. XmpMM_OriginalDocumentID_Url_And_XmpMM_RenditionOfDocumentId_Url
        /// </summary>
        public void SetOriginalDocumentId(Guid guid)
        {
            SetXmpTypeValue(XmpMediaManagementPackageProperties.RenditionOfDocumentId, new XmpGuid(guid));
        }

        /// <summary>
        /// The common identifier for the original resource from which the current resource is derived. XmpMM_OriginalDocumentID_Url_And_XmpMM_RenditionOfDocumentId_Url
        /// </summary>
        public void SetOriginalDocumentId(string guid)
        {
            SetXmpGuidValue(XmpMediaManagementPackageProperties.RenditionOfDocumentId, guid);
        }
        #endregion
    }
}
