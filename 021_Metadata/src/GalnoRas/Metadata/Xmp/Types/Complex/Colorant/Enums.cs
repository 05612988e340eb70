/*
 * Colorant color models and process or spot kinds, numbered from one.
 */
namespace GalnoRas.Metadata.Xmp.Types.Complex.Colorant
{
    public enum ColorMode
    {
        CMYK = 1,

        RGB = 2,

        LAB = 3
    }

    public enum ColorType
    {
        PROCESS = 1,

        SPOT = 2
    }
}
