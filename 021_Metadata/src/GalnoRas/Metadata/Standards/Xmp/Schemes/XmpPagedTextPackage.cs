using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the XMP Paged-Text package.
    /// </summary>
    public sealed class XmpPagedTextPackage : XmpPackage
    {
        /// <summary>
        /// Gets or sets the <b>Colorants (Xmp)</b> XMP <c>Graphics</c> array type property.
        /// <br /><br />
        /// An ordered array of structs that contain the swatch information for the colorant.
        /// </summary>
        public XmpColorantBase[] Colorants
        {
            set
            {
                XmpArray array = XmpArray.From(value, XmpArrayType.Ordered);
                // Calls base.Set directly, so this class's Set(string, XmpArray) override and its
                // XmpHelper.ConvertXmpArray step are skipped for values given through this
                // property.
                base.Set(StringTable.GetTagName(-510150243), array);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Fonts (Xmp)</b> XMP <c>Font</c> array type property.
        /// <br /><br />
        /// An unordered array of fonts that are used in the document.
        /// </summary>
        public XmpFont[] Fonts
        {
            set
            {
                // Built with the XmpArray constructor rather than XmpArray.From, as Colorants is.
                // The array is unordered because the fonts have no meaningful order.
                XmpArray array = new XmpArray(XmpArrayType.Unordered, value);
                base.Set(StringTable.GetTagName(-510150282), array);
            }
        }

        /// <summary>
        /// Gets or sets the <b>MaxPageSize (Xmp)</b> XMP <c>Dimensions</c> structure type property.
        /// <br /><br />
        /// The size of the widest and tallest pages.
        /// </summary>
        public XmpDimensions MaxPageSize
        {
            set
            {
                Set(StringTable.GetTagName(-510150422), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>NPages (Xmp)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// The number of pages in the document.
        /// </summary>
        public int? NumberOfPages
        {
            get
            {
                return GetInteger(StringTable.GetTagName(-510150325));
            }
            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510150325), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>PlateNames (Xmp)</b> XMP <c>Closed Choice of Text</c> array type property.
        /// <br /><br />
        /// The names of all the printer's plates used in the document.
        /// </summary>
        public string[] PlateNames
        {
            set
            {
                // Plate names are written as an ordered array, unlike the unordered Fonts.
                SetStringArray(StringTable.GetTagName(-510150305), value, XmpArrayType.Ordered);
            }
        }

        /// <inheritdoc />
        public override void Set(string name, string value)
        {
            // NPages is the only integer key in this package. Text set under it goes through
            // SetIntegerOrText, and every other key goes to the base.
            if (name == StringTable.GetTagName(-510150325))
            {
                SetIntegerOrText(name, value);
                return;
            }

            base.Set(name, value);
        }
        
        /// <summary>
        /// Sets the <b>Colorants</b> complex array type metadata property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public override void Set(string name, XmpArray value)
        {
            if (name == StringTable.GetTagName(-510150243))
            {
                // Arrays set by name under the Colorants key pass through
                // XmpHelper.ConvertXmpArray before they are stored. Any other array goes to the
                // base unchanged by this override.
                base.Set(name, XmpHelper.ConvertXmpArray(value));
                return;
            }

            base.Set(name, value);
        }

        /// <inheritdoc />
        internal override XmpComplexType CreateComplexType(string name)
        {
            // The keys must match the setters: Colorants items map to XmpColorantBase, Fonts items
            // to XmpFont, and MaxPageSize to XmpDimensions.
            if (name == StringTable.GetTagName(-510150243))
            {
                return new XmpColorantBase();
            }

            if (name == StringTable.GetTagName(-510150282))
            {
                return new XmpFont();
            }

            if (name == StringTable.GetTagName(-510150422))
            {
                return new XmpDimensions();
            }

            return base.CreateComplexType(name);
        }

        internal override IEnumerable<PropertyDescriptor> GetPropertyMap()
        {
            return PropertyMap;
        }
    }
}
