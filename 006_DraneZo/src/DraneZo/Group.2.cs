/*
 * Wraps a page's transparency group dictionary, creating and registering one when the page has
 * none. It reads and writes the group's color space and isolated entry through that one dictionary
 * reference.
 */
using System;

namespace DraneZo
{
    /// <summary>
    /// Represents PDF 1.4 Transparency Group XObject.
    /// </summary>
    public sealed class Group
    {
        private readonly INamedNodeCollection dictionary;

        public Group(Page page)
        {
            this.dictionary = page.EngineObject.GetGroupEntry().AsDictionary();
            // When the page has no usable group entry, a new dictionary is stored in the page
            // dictionary under the group key. It gets a name entry built from that same key string
            // and a second name entry, and DeviceRGB as its color space. An existing dictionary is
            // reused unchanged.
            if (this.dictionary == null)
            {
                this.dictionary = PdfObjectFactory.CreateDictionary(page.EngineObject, null);
                page.EngineObject.GetDictionary().Set(StringTable5.Lookup(-844180493), this.dictionary);
                this.dictionary.Set(StringTable5.Lookup(-844737472), PdfObjectFactory.CreateName(StringTable5.Lookup(-844180493)));
                this.dictionary.Set(StringTable5.Lookup(-844883875), PdfObjectFactory.CreateName(StringTable5.Lookup(-844210507)));
                this.ColorSpace = ColorSpace.DeviceRGB;
            }
        }

        /// <summary>
        /// Gets and sets Group ColorSpace.
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                PdfObject pdfObject = this.dictionary.Get(StringTable5.Lookup(-845108191));
                // Anything other than a name, including a missing entry, raises
                // NotSupportedException rather than returning a default.
                if (pdfObject is INamedValue)
                {
                    return ColorSpaceConverter3.FromName(pdfObject.ToString());
                }
                throw new NotSupportedException();
            }
            set
            {
                INamedValue name = PdfObjectFactory.CreateName(ColorSpaceConverter3.ToName(value));
                this.dictionary.Set(StringTable5.Lookup(-845108191), name);
            }
        }

        internal bool HasSubtypeName()
        {
            return this.dictionary.Get(StringTable5.Lookup(-844883875)) is INamedValue;
        }

        /// <summary>
        /// Returns Undefined when the entry is absent; otherwise it returns True or False from the
        /// stored boolean.
        /// </summary>
        internal ExtendedBoolean GetIsolated()
        {
            if (this.dictionary.Contains(StringTable5.Lookup(-844882003)))
            {
                if (this.dictionary.Get(StringTable5.Lookup(-844882003)).AsBoolean().GetValue())
                {
                    return ExtendedBoolean.True;
                }
                return ExtendedBoolean.False;
            }
            return ExtendedBoolean.Undefined;
        }

        internal void SetIsolated(ExtendedBoolean value)
        {
            // Undefined removes the entry, so GetIsolated reports Undefined again afterwards.
            if (value == ExtendedBoolean.Undefined)
            {
                this.dictionary.Remove(StringTable5.Lookup(-844882003));
                return;
            }
            bool value2 = value == ExtendedBoolean.True;
            this.dictionary.Set(StringTable5.Lookup(-844882003), new PdfBoolean(value2));
        }
    }
}
