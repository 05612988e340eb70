/*
 * Input method editor modes numbered 0 to 12 in declaration order; NoControl is 0 and the default.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum InputMethodEditorMode {
        NoControl,
        On,
        Off,
        Disable,
        Hiragana,
        Katakana,
        KatakanaHalf,
        AlphaFull,
        Alpha,
        HangulFull,
        Hangul,
        HanziFull,
        Hanzi,
    }
}
