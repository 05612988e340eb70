#pragma warning disable
internal abstract class ConversionRequestBase
{
    public string outputName;

    public bool isPrimary;

    public FileFormat2 format;

    public string inputName;

    protected ConversionRequestBase()
    {
    }

    protected ConversionRequestBase(FileFormat2 format, string inputName) : this(format, inputName, TokenGenerator.GenerateToken(), true)
    {
    }

    protected ConversionRequestBase(FileFormat2 format, string inputName, bool isPrimary) : this(format, inputName, TokenGenerator.GenerateToken(), isPrimary)
    {
    }

    protected ConversionRequestBase(FileFormat2 format, string inputName, string outputName, bool isPrimary)
    {
        this.format = format;
        this.inputName = inputName;
        this.outputName = outputName;
        this.isPrimary = isPrimary;
    }
}
