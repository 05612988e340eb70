/// <summary>
/// Host giving glyph sessions by source, code and name, plus runtime, environment and host objects.
/// </summary>
internal interface IPlatformHost {
    IGlyphSource CreateSession(mky source, ushort code, string name);
    ITextExporter2 GetRuntime();
    IDataSource2 GetEnvironment();
    IStreamHolder GetHost();
}
