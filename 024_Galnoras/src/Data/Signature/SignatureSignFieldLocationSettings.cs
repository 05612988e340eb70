/*
 * Places one instance of a signing field on a page. The box is given by X, Y, width and height.
 * Text is set by font name, size, bold, italic and underline flags, and a colour held as a string.
 * A checkbox border flag and an alignment value complete the layout.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureSignFieldLocationSettings
    {
        public SignatureSignFieldLocationSettings()
        {

        }

        public int Page { get; set; }
        public decimal LocationX { get; set; }
        public decimal LocationY { get; set; }
        public decimal LocationWidth { get; set; }
        public decimal LocationHeight { get; set; }
        public string FontName { get; set; }
        public decimal FontSize { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public string FontColor { get; set; }
        public bool CheckboxBorder { get; set; }
        public FieldAlignmentType Alignment { get; set; }
    }
}
