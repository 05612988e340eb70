/*
 * Wraps a page's group dictionary. The constructor fetches it through page.hijt; when none exists,
 * it creates one, registers it on the page under a resource-string key and fills in its first
 * entries, including a DeviceRGB color space. ColorSpace, HasSubtype and the isolated accessors
 * then read and write entries of that one dictionary object directly.
 */
namespace DraneZo
{
    /// <summary>
    /// Represents a group.
    /// </summary>
    public sealed class Group
    {
        private readonly INamedObjectCollection groupDictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        /// <param name="page">Contents of page.</param>
        public Group(Page page)
        {
            // An existing dictionary is reused as it is; none of its entries, including the color
            // space, are touched.
            this.groupDictionary = page.hijt.__nc0e60d0bb9828861dd74c3e9().__n2d307126f8bacb839492ef13();
            if (this.groupDictionary == null)
            {
                // The new dictionary is registered on the page before its entries are filled, and
                // the same key string is reused as the value written to its next entry.
                this.groupDictionary = PdfObjectFactory.gcta(page.hijt, null);
                page.hijt.__nce988007bbac7410c647fb11().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(937207640), this.groupDictionary);
                this.groupDictionary.__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936656685), PdfObjectFactory.gcst(ResourceStrings.ezih(937207640)));
                this.groupDictionary.__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936799026), PdfObjectFactory.gcst(ResourceStrings.ezih(937175578)));
                // Goes through the ColorSpace setter, so the stored name is produced by
                // ColorSpaceConverter.cyns just like any later assignment.
                this.ColorSpace = DraneZo.ColorSpace.DeviceRGB;
            }
        }

        /// <summary>
        /// Gets or sets the color space in which the colors of a transparency group are defined.
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                // Only an ITextBlock value is converted. Any other stored object, or a null lookup
                // result, fails the is test and falls through to NotImplementedException, so
                // callers must expect that exception.
                IDocumentObject colorSpaceObject = this.groupDictionary.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936564878));
                if (colorSpaceObject is ITextBlock)
                {
                    return ColorSpaceConverter.cynt(colorSpaceObject.ToString());
                }

                throw new System.NotImplementedException();
            }

            set
            {
                // Overwrites whatever color space entry was there before.
                ITextBlock colorSpaceName = PdfObjectFactory.gcst(ColorSpaceConverter.cyns(value));
                this.groupDictionary.__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936564878), colorSpaceName);
            }
        }

        internal bool HasSubtype()
        {
            // True only when the subtype entry holds an ITextBlock. A dictionary created by the
            // constructor always has one, since gcst yields an ITextBlock.
            return this.groupDictionary.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936799026)) is ITextBlock;
        }

        internal ExtendedBoolean GetIsolated()
        {
            // Gives three states: Undefined when the __n2df2806579443dbb33beeca3 check on the key
            // fails; otherwise True or False, taken from the stored value's GetRect().GetLabel().
            if (!this.groupDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936798978)))
            {
                return ExtendedBoolean.Undefined;
            }

            if (this.groupDictionary.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936798978)).GetRect().GetLabel())
            {
                return ExtendedBoolean.True;
            }

            return ExtendedBoolean.False;
        }

        internal void SetIsolated(ExtendedBoolean isolated)
        {
            // Undefined writes no PdfBoolean; it passes the key to a separate dictionary call
            // instead. True and False store a PdfBoolean under the key, which GetIsolated reads
            // back.
            if (isolated == ExtendedBoolean.Undefined)
            {
                this.groupDictionary.__n52de986a549fe12954e02218(ResourceStrings.ezih(936798978));
            }
            else
            {
                bool value = isolated == ExtendedBoolean.True;
                this.groupDictionary.__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936798978), new PdfBoolean(value));
            }
        }
    }
}
