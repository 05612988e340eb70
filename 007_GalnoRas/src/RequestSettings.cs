internal sealed partial class RequestSettings
{
    private Mode mode;

    private string fileName;

    private string directoryName;

    private DatabaseFileType fileType;

    /// <summary>
    /// Sets the file type to XML. The three-argument constructor chains here, so it starts from XML
    /// before applying its own values.
    /// </summary>
    public RequestSettings()
    {
        this.SetFileType(DatabaseFileType.Xml);
    }

    public RequestSettings(Mode mode, string fileName, string directoryName) : this()
    {
        this.SetMode(mode);
        this.SetFileName(fileName);
        this.SetDirectoryName(directoryName);
    }
}
