/// <summary>
/// Record of a name plus unsigned major, minor and patch version numbers.
/// </summary>
internal sealed class FontVersionInfo {
    public string Name;
    public uint MajorVersion;
    public uint MinorVersion;
    public uint PatchVersion;
}
