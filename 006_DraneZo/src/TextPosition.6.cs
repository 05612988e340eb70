/*
 * Three positions for text: subscript, superscript and regular.
 */
using DraneZo;

internal enum TextPosition {
    Subscript,
    Superscript,
    Regular,
}
