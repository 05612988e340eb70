using System.Collections.Generic;

internal interface IFontMap
{
    void AddMapping(IFontFamily source, IFontFamily target, IKeyedSource key);

    void AddMapping(ConvertedValue source, ConvertedValue target);

    /// <summary>
    /// The dictionary holds one target font per source font, keyed by DraneZo.Text.Font.
    /// </summary>
    Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> Mappings();
}
