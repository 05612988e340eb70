/// <summary>
/// Holds a 32-bit timestamp and four 16-bit version parts, set by the internal constructor and
/// never changed afterwards by any member here. The getters expose the parts, and nothing validates
/// or compares them.
/// </summary>
internal sealed class ModuleVersion
{
    private uint timestamp;
    private ushort major;
    private ushort minor;
    private ushort build;
    private ushort revision;

    internal ModuleVersion(uint timestamp, ushort major, ushort minor, ushort build, ushort revision)
    {
      this.timestamp = timestamp;
      this.major = major;
      this.minor = minor;
      this.build = build;
      this.revision = revision;
    }

    public uint GetTimestamp() => this.timestamp;

    public ushort GetMajor() => this.major;

    public ushort GetMinor() => this.minor;

    public ushort GetBuild() => this.build;

    public ushort GetRevision() => this.revision;
}
