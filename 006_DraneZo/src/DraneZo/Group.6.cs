using System;

namespace DraneZo
{
    /// <summary>
    /// Transparency group settings of a page
    /// </summary>
    public sealed class Group
    {
        private readonly IMutableDictionary dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class. 
        /// </summary>
        /// <param name="page">Page</param>
        public Group(Page page)
        {
            // An existing group dictionary is reused as is. Nothing below overwrites its entries.
            dictionary = page.innerPage.GetAttributes().GetDictionary();

            if (dictionary == null)
            {
                // This runs only when the page has no group yet. The new dictionary is attached to
                // the page root before its entries are filled in. Type, S and a DeviceRGB CS are
                // set so the new group is complete.
                dictionary = PdfObjectFactory.CreateDictionary(page.innerPage, null);
                page.innerPage.GetRoot().Append("Group", dictionary);

                dictionary.Append("Type", PdfObjectFactory.CreateName("Group"));
                dictionary.Append("S", PdfObjectFactory.CreateName("Transparency"));
                // The setter writes through the field, so the field must already be assigned at
                // this point.
                ColorSpace = DraneZo.ColorSpace.DeviceRGB;
            }
        }

        /// <summary>
        /// Gets or sets color space
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                IPdfNode obj = dictionary.Get("CS");
                // Only a name value is converted. A missing CS key or any other value type throws.
                if (obj is IStringValue)
                    return ColorSpaceConverter.GetColorSpace(obj.ToString());
                else
                    throw new NotImplementedException();
            }
            set
            {
                IStringValue name = PdfObjectFactory.CreateName(ColorSpaceConverter.GetColorSpaceName(value));
                dictionary.Append("CS", name);
            }
        }

        /// <summary>
        /// Gets value for group subtype flag
        /// </summary>
        internal bool HasTransparencySubtype()
        {
            return dictionary.Get("S") is IStringValue;
        }

        /// <summary>
        /// Gets value for knockout flag
        /// </summary>
        internal ExtendedBoolean GetKnockout()
        {
            // Tri-state: a missing key gives Undefined, and a stored value gives False or True.
            if (!dictionary.Contains("I"))
                return ExtendedBoolean.Undefined;
            if (!dictionary.Get("I").GetCollection().GetUnit())
                return ExtendedBoolean.False;

            return ExtendedBoolean.True;
        }

        /// <summary>
        /// Sets value for knockout flag
        /// </summary>
        internal void SetKnockout(ExtendedBoolean value)
        {
            if (value == ExtendedBoolean.Undefined)
            {
                // Undefined is stored by removing the key, so GetKnockout reports Undefined again
                // afterwards.
                dictionary.Remove("I");
                return;
            }

            bool val = value == ExtendedBoolean.True;
            dictionary.Append("I", new PdfBoolean(val));
        }
    }
}
