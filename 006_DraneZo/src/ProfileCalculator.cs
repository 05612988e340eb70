/*
 * Reads one double from a stream when constructed. With the Default level the value comes from
 * ByteSizeCalculator; any other level reads it with DoubleValueReader.
 */
using System.IO;

internal sealed class ProfileCalculator : StreamReaderBase
{
    private double _version;
    private ReaderOptions _aconformancelevel;

    public ProfileCalculator(Stream xmpStream, RenderSettings3 settings, ReaderOptions level) : base(xmpStream, settings)
    {
        // The level must be set before Flush runs, because Flush picks its reader from it.
        _aconformancelevel = level;
        Flush();
    }

    public override void Flush()
    {
        if (_aconformancelevel == ReaderOptions.Default)
        {
            _version = new ByteSizeCalculator(GetStream(), GetContext()).GetComputedValue();
            return;
        }
        _version = new DoubleValueReader(GetStream(), GetContext()).GetValue();
    }

    public double GetComputedValue()
    {
        double r = _version;
        return r;
    }
}
