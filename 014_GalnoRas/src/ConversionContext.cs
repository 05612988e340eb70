/*
 * Carries converter settings and a flag, both fixed at construction; the single-argument
 * constructor sets the flag to false.
 */
using GalnoRas.Conversion;

internal sealed class ConversionContext : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    private readonly bool flag;

    public ConversionContext(ConverterSettings settings)
        : this(settings, false)
    {
    }

    public ConversionContext(ConverterSettings settings, bool flag)
    {
        this.settings = settings;
        this.flag = flag;
    }
}
