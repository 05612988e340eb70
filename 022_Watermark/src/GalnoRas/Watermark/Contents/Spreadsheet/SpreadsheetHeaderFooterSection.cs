/*
 * Reads and writes one section of a worksheet header or footer through the worksheet's
 * Aspose.Cells PageSetup. The owning header/footer type chooses which PageSetup text method Script
 * uses. It also sets the three flags passed to the picture methods, while the section type
 * supplies the section index. Image wraps the section's picture bytes in a watermarkable image
 * that is created on first read and cached in a field. RemoveImage detaches that cached wrapper.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Internal;
using System;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    public class SpreadsheetHeaderFooterSection
    {
        /// <summary>
        /// Captured once at construction, which is why the owner's worksheet must be set before
        /// sections are built.
        /// </summary>
        private readonly PageSetup pageSetup;

        internal SpreadsheetHeaderFooterSection(SpreadsheetHeaderFooter headerFooter, SpreadsheetHeaderFooterSectionType sectionType)
        {
            SetSectionType(sectionType);
            SetHeaderFooter(headerFooter);
            pageSetup = this.HeaderFooter.Worksheet.GetWorksheet().PageSetup;
        }

        public SpreadsheetHeaderFooterSectionType SectionType => sectionType;

        private void SetSectionType(SpreadsheetHeaderFooterSectionType value)
        {
            sectionType = value;
        }

        public SpreadsheetHeaderFooter HeaderFooter => headerFooter;

        private void SetHeaderFooter(SpreadsheetHeaderFooter value)
        {
            headerFooter = value;
        }

        public string Script
        {
            get
            {
                // Each header/footer type maps to its own PageSetup getter, with the section
                // type's integer value as the section index.
                switch (HeaderFooter.HeaderFooterType)
                {
                    case OfficeHeaderFooterType.HeaderPrimary:
                        return pageSetup.GetHeader((int)SectionType);
                    case OfficeHeaderFooterType.HeaderEven:
                        return pageSetup.GetEvenHeader((int)SectionType);
                    case OfficeHeaderFooterType.HeaderFirst:
                        return pageSetup.GetFirstPageHeader((int)SectionType);
                    case OfficeHeaderFooterType.FooterPrimary:
                        return pageSetup.GetFooter((int)SectionType);
                    case OfficeHeaderFooterType.FooterEven:
                        return pageSetup.GetEvenFooter((int)SectionType);
                    case OfficeHeaderFooterType.FooterFirst:
                        return pageSetup.GetFirstPageFooter((int)SectionType);
                    default:
                        throw new InvalidOperationException();
                }
            }
            set
            {
                // Validation runs before any page setup change, so a failed check leaves the
                // header text untouched.
                ContentWatermarkRegistry.Validate();

                switch (HeaderFooter.HeaderFooterType)
                {
                    case OfficeHeaderFooterType.HeaderPrimary:
                        pageSetup.SetHeader((int)SectionType, value);
                        break;
                    case OfficeHeaderFooterType.HeaderEven:
                        pageSetup.SetEvenHeader((int)SectionType, value);
                        break;
                    case OfficeHeaderFooterType.HeaderFirst:
                        pageSetup.SetFirstPageHeader((int)SectionType, value);
                        break;
                    case OfficeHeaderFooterType.FooterPrimary:
                        pageSetup.SetFooter((int)SectionType, value);
                        break;
                    case OfficeHeaderFooterType.FooterEven:
                        pageSetup.SetEvenFooter((int)SectionType, value);
                        break;
                    case OfficeHeaderFooterType.FooterFirst:
                        pageSetup.SetFirstPageFooter((int)SectionType, value);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        public SpreadsheetWatermarkableImage Image
        {
            get
            {
                // A wrapper is created only when none is cached and the section holds picture
                // data; otherwise the cached value, or null, is returned.
                if (watermarkableImage == null && GetBytes() != null)
                    watermarkableImage = new SpreadsheetWatermarkableImage(this, HeaderFooter.Worksheet.GetContent3());

                return watermarkableImage;
            }
            set
            {
                ContentWatermarkRegistry.Validate();
                // The previous image is detached before the new one is stored, so at most one
                // wrapper stays linked to this section.
                RemoveImage();

                if (value == null)
                    SetBytes(null);
                else
                {
                    // A new image is bound to the worksheet's content and attached to this
                    // section; no bytes are written by this setter.
                    value.BindContent(HeaderFooter.Worksheet.GetContent3());
                    value.AttachSection(this);
                }

                watermarkableImage = value;
            }

        }

        internal byte[] GetBytes()
        {
            // The flags come from the owner's type. For FooterEven they are first false, even true
            // and header false; for HeaderPrimary they are false, false and true.
            var picture = pageSetup.GetPicture(GetIsFirstPage(), GetIsEvenPage(), GetIsImageOnHeader(), (int)sectionType);
            return picture?.Data;
        }

        internal void SetBytes(byte[] bytes)
        {
            pageSetup.SetPicture(GetIsFirstPage(), GetIsEvenPage(), GetIsImageOnHeader(), (int)sectionType, bytes);
        }

        private bool GetIsFirstPage()
        {
            return HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.HeaderFirst ||
                   HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.FooterFirst;
        }

        private bool GetIsEvenPage()
        {
            return HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.HeaderEven ||
                   HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.FooterEven;
        }

        private bool GetIsImageOnHeader()
        {
            // FooterPrimary, FooterEven and FooterFirst return false here, which places their
            // pictures in the footer.
            return HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.HeaderPrimary ||
                   HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.HeaderEven ||
                   HeaderFooter.HeaderFooterType == OfficeHeaderFooterType.HeaderFirst;
        }

        internal void RemoveImage()
        {
            // Only a cached wrapper is detached; the field is cleared in either case, and the
            // picture bytes are left as they are.
            if (watermarkableImage != null)
                watermarkableImage.DetachSection(this);
            watermarkableImage = null;
        }

        #region Fields

        private SpreadsheetHeaderFooterSectionType sectionType;
        private SpreadsheetHeaderFooter headerFooter;
        private SpreadsheetWatermarkableImage watermarkableImage;

        #endregion
    }
}
