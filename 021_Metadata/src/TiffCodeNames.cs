/*
 * Gives readable names for integer TIFF tag codes through one fixed lookup table, held by a
 * subclass of EnumValueInterpreter<int>.
 */
using System.Collections.Generic;

/// <summary>
/// Holds the names of TIFF tag codes.
/// </summary>
internal sealed class TiffCodeNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The table is static and read-only, so it is built once when the type is first used and all
    /// instances share it. Keys run from 1 to 65535, within the 16-bit range of a TIFF tag code.
    /// The collection initializer calls Add for each pair, so a repeated key would throw during
    /// type initialization and leave the class unusable; each key must appear once. Codes that are
    /// not listed have no entry in this table.
    /// </summary>
    private static readonly Dictionary<int, string> KnownFieldsValue = new Dictionary<int, string>
    {
        { 1, "Subfile Type" },
        { 2, "Image Width" },
        { 3, "Image Length" },
        { 4, "Bits Per Sample" },
        { 5, "Compression" },
        { 6, "Photometric Interpretation" },
        { 7, "Thresholding" },
        { 8, "Cell Width" },
        { 9, "Gray Response Unit" },
        { 10, "Gray Response Curve" },
        { 99, "Invalid color filter array" },
        { 262, "Transfer Characteristic" },
        { 32766, "Next" },
        { 32767, "Subfile" },
        { 32769, "Image Format" },
        { 32770, "Revision Number" },
        { 32771, "Jpeg Flags" },
        { 32772, "Jpeg Quantization Tables" },
        { 32773, "Jpeg Color Converter Type" },
        { 32809, "Thumbnail Format" },
        { 32867, "Jpeg Marker" },
        { 32895, "Chroma Flags" },
        { 32896, "GrayTIFF" },
        { 32897, "Image Reference Point" },
        { 32898, "Channel Index" },
        { 32908, "Photoshop Parameters" },
        { 32909, "Photoshop Resource ID" },
        { 32946, "Photoshop Embed" },
        { 32947, "Plug-In Annotations" },
        { 33003, "Kodak Annotation Record" },
        { 33005, "Kodak Input Calibration Record" },
        { 34661, "Photoshop Non-ICC Color Profile" },
        { 34676, "Photoshop TextualInfo" },
        { 34677, "Photoshop PixelIndexTranslation" },
        { 34712, "Photoshop LayerState" },
        { 34713, "Photoshop LayerInfo" },
        { 34715, "Photoshop Layer Options" },
        { 34718, "Photoshop Writer" },
        { 34719, "Photoshop Reader" },
        { 34720, "Photoshop PixelFormat" },
        { 34887, "Photoshop LayerClassValues" },
        { 34892, "Reichardt ColorNLayers" },
        { 34925, "Geotag Async Transfer Rate" },
        { 34926, "Geotag Priority" },
        { 34927, "Geotag Object Properties" },
        { 34933, "Reichardt QPeakValsLog" },
        { 34934, "Reichardt QPeakValsLin" },
        { 65000, "Extra artist" },
        { 65535, "Sentinel" }
    };
}
