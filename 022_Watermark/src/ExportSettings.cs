/// <summary>
/// Private record of an offset, a length, a decimal scale, a name, a format, an extension and an
/// enabled flag.
/// </summary>
internal sealed class ExportSettings
{
    private long startOffset;

    private long length;

    private decimal scale;

    private string name;

    private string format;

    private string extension;

    private bool isEnabled;
}
