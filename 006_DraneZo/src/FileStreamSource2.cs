/*
 * Gives read-only streams over a file path and caches whether the file exists and how long it is.
 * Exists asks the file system once and keeps the answer. GetVersion returns 0 for a missing file
 * and otherwise the length, which is read once and then reused. Nothing resets either cache, so
 * later changes to the file go unseen.
 */
using System.IO;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal sealed class FileStreamSource2 : StreamSourceBase
{
    private readonly string path;
    /// <summary>
    /// 0 means not yet checked, 1 means the file exists, and 2 means it is missing or the path is
    /// null.
    /// </summary>
    private byte existsState;
    /// <summary>
    /// -1 marks the length as not yet read. Once read it is cached, and a file larger than
    /// int.MaxValue is capped at int.MaxValue.
    /// </summary>
    private int length = -1;
    public FileStreamSource2(string fileName)
    {
        this.path = fileName;
    }
    public string GetPath()
    {
        return this.path;
    }
    public override Stream OpenStream()
    {
        return File.OpenRead(GetPath());
    }
    [SkipPort(false)]
    public override int GetVersion()
    {
        if (!this.Exists())
        {
            return 0;
        }
        if (this.length > -1)
        {
            return this.length;
        }
        return this.length = (int)System.Math.Min(new FileInfo(GetPath()).Length, int.MaxValue);
    }
    [SkipPort(false)]
    public override bool Exists()
    {
        if (this.existsState != 0)
        {
            return this.existsState == 1;
        }
        if (GetPath() == null)
        {
            this.existsState = 2;
            return false;
        }
        // Marked missing first so that a false answer from File.Exists is cached as well.
        this.existsState = 2;
        if (File.Exists(GetPath()))
        {
            this.existsState = 1;
        }
        return this.existsState == 1;
    }
}
#pragma warning restore CS1591
