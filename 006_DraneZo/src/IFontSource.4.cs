/// <summary>
/// Gives access to a font file and to a font program.
/// </summary>
internal interface IFontSource
{
    ValueKind GetFontFile();

    Token GetFontProgram();
}
