/// <summary>
/// Merges font programs or font files from a source into a target and exposes a Font-to-Font
/// dictionary.
/// </summary>
internal interface IFontMapper
{
    void Merge(IFontProgram source, IFontProgram target, INodeInfo info);
    void Merge(FontFile2 source, FontFile2 target);
    System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}
