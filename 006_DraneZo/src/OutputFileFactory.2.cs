/*
 * Creates output streams in the directory of a template path. Each file name is built from the
 * template's base name and extension using format strings from the string table, and the indexed
 * variant adds a number.
 */
using System;
using System.IO;

internal sealed class OutputFileFactory : ProcessOptions, IDisposable
{
    private readonly string directory;
    private readonly string baseName;
    private readonly string extension;

    public OutputFileFactory(string a)
    {
        directory = Path.GetDirectoryName(a);
        baseName = Path.GetFileNameWithoutExtension(a);
        extension = Path.GetExtension(a);
    }

    public Stream CreateFile(string a, string b)
    {
        // The template's parts take precedence over the arguments. Path.GetExtension returns an
        // empty string, not null, when the template has no extension, so b is then replaced with
        // that empty string.
        a = this.baseName ?? a;
        b = this.extension ?? b;

        string c = string.Format(StringTable2.eqpa(734826590), a, b);
        return File.Create(Path.Combine(directory, c));
    }

    public Stream CreateIndexedFile(string a, string b, int c)
    {
        a = this.baseName ?? a;
        b = this.extension ?? b;

        string d = string.Format(StringTable2.eqpa(734622664), a, c, b);
        return File.Create(Path.Combine(directory, d));
    }

    public void CloseStream(Stream a)
    {
        if (a != null)
        {
            a.Dispose();
        }
    }

    /// <summary>
    /// Dispose does nothing, so streams from the create methods must be closed separately, for
    /// example through CloseStream.
    /// </summary>
    public void Dispose()
    {
    }
}
