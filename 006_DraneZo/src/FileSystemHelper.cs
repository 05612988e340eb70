/// <summary>
/// Предоставляет вспомогательные методы для работы с путями файловой системы.
/// </summary>
internal sealed class FileSystemHelper : DynamicMemberBase
{
    public FileSystemHelper()
    {
        FileSystemHelper.Configure(this);
    }

    protected static void Configure(FileSystemHelper file)
    {
    }

    /// <summary>
    /// Проверяет, существует ли файл или каталог, заданный указанным путем.
    /// </summary>
    /// <param name="path">
    /// Тестируемый файл или каталог.
    /// </param>
    public static bool PathExists(string path)
    {
        // A path counts as existing when it names either a file or a directory.
        if (System.IO.File.Exists(path))
            return true;

        return System.IO.Directory.Exists(path);
    }

    /// <summary>
    /// Возвращает абсолютный путь для указанного пути к файлу.
    /// </summary>
    /// <param name="path">
    /// Файл, для которого требуются сведения об абсолютном пути.
    /// </param>
    public static string GetFullPath(string path)
    {
        // Resolves a relative path against the process current directory, without checking that
        // the file exists.
        return new System.IO.FileInfo(path).FullName;
    }

    /// <summary>
    /// Возвращает абсолютный путь относительно текущего каталога.
    /// </summary>
    /// <param name="path">
    /// Файл, для которого требуются сведения об абсолютном пути.
    /// </param>
    public static string ResolveFromCurrentDirectory(string path)
    {
        // Rooted paths are returned as they are, without normalizing them.
        if (PathUtility2.IsRooted(path))
            return path;

        // The current directory is given a trailing separator before the relative path is
        // appended.
        return PathUtility2.CombinePaths(new DynamicArray<string>(new string[2] {
            PathUtility2.EnsureSeparator(System.IO.Directory.GetCurrentDirectory()),
            path}
        ));
    }

    /// <summary>
    /// Creates the directory if it does not exists.
    /// </summary>
    public static void EnsureDirectory(string path)
    {
        // Nothing happens when the directory already exists; the returned object is not used.
        System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory(path);
    }
} // class: FileSystemHelper
