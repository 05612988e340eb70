/*
 * Preset themes: NoTheme is 0 and named themes run contiguously from Office at 33 to WhiteBoard at
 * 58, leaving 1 to 32 unnamed.
 */
namespace Aspose.Diagram {
    public enum PresetThemeValue {
        NoTheme = 0,
        /// <summary>
        /// Explicit values keep this run fixed even if members are reordered.
        /// </summary>
        Office = 33,
        Linear = 34,
        Zephyr = 35,
        Integral = 36,
        Simple = 37,
        Whisp = 38,
        Daybreak = 39,
        Parallel = 40,
        Sequence = 41,
        Slice = 42,
        Ion = 43,
        Retrospect = 44,
        Organic = 45,
        Bubble = 46,
        Clouds = 47,
        Gemstone = 48,
        Lines = 49,
        Facet = 50,
        Prominence = 51,
        Smoke = 52,
        Radiance = 53,
        Shade = 54,
        Pencil = 55,
        Pen = 56,
        Marker = 57,
        WhiteBoard = 58,
    }
}
