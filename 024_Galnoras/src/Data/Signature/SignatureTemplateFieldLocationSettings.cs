/*
 * Places a template field on a page: a box by X, Y, width and height, font name, colour, size and
 * style, a one-byte alignment, and a force-new-field flag.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureTemplateFieldLocationSettings
    {
        public SignatureTemplateFieldLocationSettings()
        {

        }

        public int Page { get; set; }
        public decimal LocationX { get; set; }
        public decimal LocationY { get; set; }
        public decimal LocationWidth { get; set; }
        public decimal LocationHeight { get; set; }
        public string FontName { get; set; }
        public string FontColor { get; set; }
        public decimal FontSize { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public bool ForceNewField { get; set; }
        public byte Align { get; set; }
        /// <summary>
        /// Page size is stored as whole numbers, while the box uses decimals.
        /// </summary>
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
    }
}
