/*
 * Holds one worksheet's header and footer settings for the DOCX export: six OneHeaderFooter slots,
 * four option flags, and the worksheet. The constructor starts every slot as null and every flag
 * as false, so callers fill in only the slots and flags that apply.
 */
namespace Aspose.Cells.Words.Docx
{
    internal class DocxHeaderFooter
    {
        internal OneHeaderFooter fHeader;
        internal OneHeaderFooter fFooter;
        internal OneHeaderFooter eHeader;
        internal OneHeaderFooter eFooter;
        internal OneHeaderFooter Header;
        internal OneHeaderFooter Footer;
        internal bool IsHFDiffOddEven;
        internal bool IsHFDiffFirst;
        internal bool IsHFScaleWithDoc;
        internal bool IsHFAlignMargins;
        internal Worksheet sheet;

        internal DocxHeaderFooter()
        {
            this.fHeader = null;
            this.fFooter = null;
            this.eHeader = null;
            this.eFooter = null;
            this.Header = null;
            this.Footer = null;
            this.IsHFDiffOddEven = false;
            this.IsHFDiffFirst = false;
            this.IsHFScaleWithDoc = false;
            this.IsHFAlignMargins = false;
            this.sheet = null;
        }
    }
}
