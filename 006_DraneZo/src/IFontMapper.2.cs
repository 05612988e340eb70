/*
 * Maps source font programs to target ones and exposes a Font-to-Font mapping dictionary.
 */
using System.Collections.Generic;
using DraneZo.Text;
internal interface IFontMapper
{
    void Map(FontProgramRef source, FontProgramRef target, IDocumentContext context);
    void Map(FontProgram source, FontProgram target);
    Dictionary<Font, Font> Mappings();
}
