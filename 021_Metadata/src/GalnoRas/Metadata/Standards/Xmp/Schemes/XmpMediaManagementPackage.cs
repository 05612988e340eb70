using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the XMP Media Management package.
    /// </summary>
    public sealed class XmpMediaManagementPackage : XmpPackage
    {
        /// <summary>
        /// Gets or sets the <b>DerivedFrom (Photoshop)</b> XMP <c>ResourceRef</c> structure type property.
        /// <br /><br />
        /// Reference to the original document from which this one is derived.
        /// </summary>
        public XmpResourceRef DerivedFrom
        {
            // Only a setter exists. The key must stay the one CreateComplexType maps to
            // XmpResourceRef, or the structure and the type chosen for that key drift apart.
            set
            {
                Set(StringTable.GetTagName(-510149877), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>DocumentID (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// GUID for the current version/rendition of the document.
        /// </summary>
        public string DocumentID
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149917));
            }
            set
            {
                Set(StringTable.GetTagName(-510149917), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>History (Xmp)</b> XMP <c>ResourceEvent</c> array type property.
        /// <br /><br />
        /// Storage for an ordered sequence of significant transformations done to the resources.
        /// </summary>
        public XmpResourceEvent[] History
        {
            set
            {
                // History is written as an ordered array because it records a sequence of
                // transformations. Its key must match the one CreateComplexType maps to
                // XmpResourceEvent.
                XmpArray array = XmpArray.From(value, XmpArrayType.Ordered);
                Set(StringTable.GetTagName(-510150032), array);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Ingredients (Xmp)</b> XMP <c>ResourceRef</c> array type property.
        /// <br /><br />
        /// Storage for an unordered list of ResourceRef structures, providing references, possibly rendering, to the source
        /// document(s) for this one of the present document.
        /// </summary>
        public XmpResourceRef[] Ingredients
        {
            set
            {
                // Ingredients are unordered, unlike History and Versions. Each item is an
                // XmpResourceRef, the same structure type as DerivedFrom and ManagedFrom.
                XmpArray array = XmpArray.From(value, XmpArrayType.Unordered);
                Set(StringTable.GetTagName(-510150076), array);
            }
        }

        /// <summary>
        /// Gets or sets the <b>InstanceID (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// The rendition's UUID
        /// </summary>
        public string InstanceID
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150052));
            }
            set
            {
                Set(StringTable.GetTagName(-510150052), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ManagedFrom (Xmp)</b> XMP <c>ResourceRef</c> structure type property.
        /// <br /><br />
        /// Management system location of the original document from which this one is derived.
        /// </summary>
        public XmpResourceRef ManagedFrom
        {
            set
            {
                // ManagedFrom shares XmpResourceRef with DerivedFrom, but under a separate key, so
                // the two references are stored independently.
                Set(StringTable.GetTagName(-510150091), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Manager (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Name of the asset management system that handles this resource.
        /// </summary>
        public string Manager
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150131));
            }
            set
            {
                Set(StringTable.GetTagName(-510150131), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ManageTo (Xmp)</b> XMP <c>URI</c> type property.
        /// <br /><br />
        /// The URI by which the asset management system can be contacted.
        /// </summary>
        public string ManageTo
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150175));
            }
            set
            {
                Set(StringTable.GetTagName(-510150175), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ManageUI (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// URI for a user interface (UI) that the asset management system can be bring up.
        /// </summary>
        public string ManageUI
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150156));
            }
            set
            {
                Set(StringTable.GetTagName(-510150156), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ManagerVariant (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Manager variant used to affect the XMP for this resource.
        /// </summary>
        public string ManagerVariant
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150193));
            }
            set
            {
                Set(StringTable.GetTagName(-510150193), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>OriginalDocumentID (Photoshop)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Unique identifier of the source file from which this one is derived.
        /// </summary>
        public string OriginalDocumentID
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149900));
            }
            set
            {
                Set(StringTable.GetTagName(-510149900), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>RenditionClass (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Describes the rendition class of the referenced renditions eg. default.
        /// </summary>
        public string RenditionClass
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150236));
            }
            set
            {
                Set(StringTable.GetTagName(-510150236), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>RenditionParams (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Passes rendition parameters e. g. crop dimensions in request call.
        /// </summary>
        public string RenditionParams
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510150271));
            }
            set
            {
                Set(StringTable.GetTagName(-510150271), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>VersionID (Xmp)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Uniquely identifies a version of a resource.
        /// </summary>
        public string VersionID
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149931));
            }
            set
            {
                Set(StringTable.GetTagName(-510149931), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Versions (Xmp)</b> XMP <c>Version</c> array type property.
        /// <br /><br />
        /// Storage Area for the previous versions of the resource.
        /// </summary>
        public XmpVersion[] Versions
        {
            set
            {
                // Versions are ordered like History, so each earlier version keeps its position.
                // Their key maps back to XmpVersion in CreateComplexType.
                XmpArray array = XmpArray.From(value, XmpArrayType.Ordered);
                Set(StringTable.GetTagName(-510149969), array);
            }
        }

        /// <inheritdoc />
        internal override XmpComplexType CreateComplexType(string name)
        {
            // Chooses the structure type to create for a property key. Keys not matched here fall
            // to the base implementation, so a new structure-valued property needs a branch here
            // as well as a setter.
            if (name == StringTable.GetTagName(-510150032))
            {
                return new XmpResourceEvent();
            }

            // Three keys share XmpResourceRef: DerivedFrom, ManagedFrom and the items of
            // Ingredients.
            if (name == StringTable.GetTagName(-510149877)
                || name == StringTable.GetTagName(-510150091)
                || name == StringTable.GetTagName(-510150076))
            {
                return new XmpResourceRef();
            }

            if (name == StringTable.GetTagName(-510149969))
            {
                return new XmpVersion();
            }

            return base.CreateComplexType(name);
        }

        internal override IEnumerable<PropertyDescriptor> GetPropertyMap()
        {
            return PropertyMap;
        }
    }
}
