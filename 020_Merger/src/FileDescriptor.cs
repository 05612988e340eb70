/*
 * Abstract base holding a file's format and name as plain get/set pairs; the two-argument
 * constructor routes through the setters, while the parameterless one leaves both at their
 * defaults.
 */
using GalnoRas.Merger.Exceptions;

internal abstract class FileDescriptor
{
    private FileFormat2 format;
    private string name;

    protected FileDescriptor()
    {
    }

    protected FileDescriptor(FileFormat2 format, string name)
    {
        SetFormat(format);
        SetName(name);
    }

    public FileFormat2 GetFormat()
    {
        return format;
    }

    public void SetFormat(FileFormat2 format)
    {
        this.format = format;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string name)
    {

        this.name = name;
    }
}
