using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the structure that contains Xmp dimensions data.
    /// </summary>
    public sealed partial class XmpDimensions : XmpComplexType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpDimensions"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public XmpDimensions(double width, double height)
            : this()
        {
            // Both sizes are checked before anything is stored, so a negative width or height
            // throws before any property is set.
            ArgumentGuard.ThrowIfLessThan(width, 0, StringTable.GetTagName(-510156213));
            ArgumentGuard.ThrowIfLessThan(height, 0, StringTable.GetTagName(-510156201));

            this.Width = width;
            this.Height = height;
            // A new instance starts with a width and height but an explicitly null unit name.
            this.Units = null;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double? Width
        {
            get { return this.GetDoubleValue(StringTable.GetTagName(-510156072)); }
            set
            {
                // Zero is accepted; only negative widths are rejected, matching the constructor's
                // check.
                ArgumentGuard.ThrowIfLessThan(value, 0, StringTable.GetTagName(-510266934));
                this.SetValue(StringTable.GetTagName(-510156072), value);
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double? Height
        {
            get { return this.GetDoubleValue(StringTable.GetTagName(-510156118)); }
            set
            {
                ArgumentGuard.ThrowIfLessThan(value, 0, StringTable.GetTagName(-510266934));
                this.SetValue(StringTable.GetTagName(-510156118), value);
            }
        }

        /// <summary>
        /// Gets or sets the unit name.
        /// </summary>
        public string Units
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156108)); }
            // Calls base.SetText directly, skipping the override below, so the unit name always
            // takes the plain text path.
            set { base.SetText(StringTable.GetTagName(-510156108), value); }
        }

        internal override void SetText(string name, string value)
        {
            // Width and height arriving as text go through SetRealOrText instead of the plain text
            // path; every other name falls through to the base.
            if (name == StringTable.GetTagName(-510156072) || name == StringTable.GetTagName(-510156118))
                this.SetRealOrText(name, value);
            else
                base.SetText(name, value);
        }

        internal override IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            return new XmpDimensions.DimensionDescriptors(-2);
        }
    }
}
