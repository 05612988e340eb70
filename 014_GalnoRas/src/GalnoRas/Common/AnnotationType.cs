/*
 * Byte codes for annotation kinds, numbered consecutively from 0x00 to 0x0d with no gaps or shared
 * values.
 */
namespace Galnoras.Common
{
#region AnnotationType

    /// <summary>
    /// Annotation type
    /// </summary>
    internal enum AnnotationType : byte
    {
        /// <summary>
        /// Text is zero, so an unset annotation type reads as Text.
        /// </summary>
        Text = 0x00,
        Area = 0x01,
        Point = 0x02,
        TextStrikeout = 0x03,
        Polyline = 0x04,
        TextField = 0x05,
        Watermark = 0x06,
        TextReplacement = 0x07,
        TextRemoval = 0x08,
        Arrow = 0x09,
        TextRedaction = 0x0a,
        ResourcesRedaction = 0x0b,
        TextUnderline = 0x0c,
        Distance = 0x0d
    }

#endregion
}
