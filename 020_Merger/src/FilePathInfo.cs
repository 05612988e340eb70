internal sealed class FilePathInfo
{
    private string fullPath;
    private string directory;
    private string fileName;
    private string extension;

    public FilePathInfo()
    {
        SetDirectory(PathHelper2.GetWorkingDirectory());
        SetFileName(ResourceStrings.GetString(-1934672954));
        SetExtension(ResourceStrings.GetString(-1934672913));
    }

    public FilePathInfo(string path) : this()
    {
        ParsePath(path);
    }

    internal string GetDirectory()
    {
        return directory;
    }

    internal void SetDirectory(string value)
    {
        directory = value;
    }

    internal string GetFileName()
    {
        return fileName;
    }

    internal void SetFileName(string value)
    {
        fileName = value;
    }

    internal string GetExtension()
    {
        return extension;
    }

    internal void SetExtension(string value)
    {
        extension = value;
    }

    public string GetFullPath()
    {
        return fullPath;
    }

    public void SetFullPath(string path)
    {
        if (string.IsNullOrEmpty(fullPath) || fullPath != path)
        {
            ParsePath(path);
        }
    }

    private void ParsePath(string path)
    {
        fullPath = path;
        string directoryName = PathFormatter.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directoryName))
        {
            SetDirectory(directoryName);
        }
        string name = PathFormatter.GetFileName(path);
        if (!string.IsNullOrEmpty(name))
        {
            SetFileName(name);
            int index = name.IndexOf(ResourceStrings.GetString(-1934672934));
            if (index > 0)
            {
                SetExtension(name.Substring(0, index));
                return;
            }
            SetExtension(string.Empty);
        }
    }

    public string FormatPath(int number, string suffix)
    {
        return PathFormatter.Format(GetDirectory(), GetFileName(), number, GetExtension(), suffix);
    }
}
