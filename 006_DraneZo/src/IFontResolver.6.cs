/// <summary>
/// Resolves a nullable jki from a ysn context and one of four font types: fcd, shr, auu or qgw.
/// Each font type has two overloads, one taking an optional name and the other an optional stream
/// archive.
/// </summary>
internal interface IFontResolver
{
    jki? Resolve(ysn context, fcd font, string? name);
    jki? Resolve(ysn context, fcd font, IStreamArchive? archive);
    jki? Resolve(ysn context, shr font, string? name);
    jki? Resolve(ysn context, shr font, IStreamArchive? archive);
    jki? Resolve(ysn context, auu font, string? name);
    jki? Resolve(ysn context, auu font, IStreamArchive? archive);
    jki? Resolve(ysn context, qgw font, string? name);
    jki? Resolve(ysn context, qgw font, IStreamArchive? archive);
}
