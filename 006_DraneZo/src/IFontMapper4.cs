/*
 * Maps fonts between pairs of pages or pairs of FontProgram, and exposes a Font-to-Font
 * dictionary.
 */
using System.Collections.Generic;

using DraneZo.Text;

internal interface IFontMapper4
{
    void Map(IPdfPage source, IPdfPage target, IDataSource data);
    void Map(FontProgram source, FontProgram target);
    Dictionary<Font, Font> FontMap();
}
