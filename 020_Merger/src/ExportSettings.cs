/*
 * Plain holder for an options buffer, a file name and an enabled flag, each read and written
 * through its own get/set pair, with NextByte fixed for this entry type.
 */
#pragma warning disable 1591

internal sealed class ExportSettings : EntryBase
{
    private ByteBuffer2 options;
    private string fileName;
    private bool enabled;
    public ExportSettings()
    {
    }

    public ByteBuffer2 GetOptions() { return this.options; }

    public void SetOptions(ByteBuffer2 value) { this.options = value; }

    public string GetFileName() { return this.fileName; }

    public void SetFileName(string value) { this.fileName = value; }

    public bool IsEnabled() { return this.enabled; }

    public void SetEnabled(bool value) { this.enabled = value; }

    /// <summary>
    /// Constant 4 for every instance; none of the fields affect it.
    /// </summary>
    public override byte NextByte
    {
        get
        {
            return 4;
        }
    }
}
#pragma warning restore 1591
