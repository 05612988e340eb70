/*
 * Extends ExtractParameters with leading, trailing and spacing values and a display style, all
 * read and written through get and set methods.
 */
using System;

namespace GalnoRas.Merger.Internal
{
    internal sealed class RenderOptions2 : ExtractParameters
    {
        private Int32 leading;

        private Int32 trailing;

        private Int32 spacing;

        private DisplayLevel style;

        /// <summary>
        /// The constructors chain down to the three-argument one, so every instance starts with
        /// leading 0, trailing 0, spacing 300 and style Original; the shorter forms pass an empty
        /// page list, FileFormat2.Undefined and a null password.
        /// </summary>
        public RenderOptions2() : this(new Int32[0])
        {
        }

        public RenderOptions2(Int32[] pageNumbers) : this(pageNumbers, FileFormat2.Undefined, null)
        {
        }

        public RenderOptions2(Int32[] pageNumbers, FileFormat2 fileFormat, String password) : base(fileFormat, password, pageNumbers)
        {
            this.SetLeading(0);
            this.SetTrailing(0);
            this.SetSpacing(300);
            this.SetStyle(DisplayLevel.Original);
        }

        public Int32 GetLeading()
        {
            return this.leading;
        }

        public void SetLeading(Int32 value)
        {
            this.leading = value;
        }

        public Int32 GetTrailing()
        {
            return this.trailing;
        }

        public void SetTrailing(Int32 value)
        {
            this.trailing = value;
        }

        public Int32 GetSpacing()
        {
            return this.spacing;
        }

        public void SetSpacing(Int32 value)
        {
            this.spacing = value;
        }

        public DisplayLevel GetStyle()
        {
            return this.style;
        }

        public void SetStyle(DisplayLevel value)
        {
            this.style = value;
        }
    }
}
