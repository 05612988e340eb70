/*
 * Picks one FontDefinition from a FontSource, either by name or by zero-based position in
 * enumeration order. It returns the first match, or null when nothing matches or the source has no
 * definitions.
 */
using Aspose.Font.Sources;

internal sealed class FontDefinitionSelector : FontSelectorBase
{
    private string name;

    /// <summary>
    /// Set only by SetName, so a selector built from an index never matches by name, even when a
    /// definition's FontName is null.
    /// </summary>
    private bool hasName;

    private int index;

    private bool hasIndex;

    public FontDefinitionSelector(string name)
    {
        SetName(name);
    }

    public FontDefinitionSelector(int index)
    {
        SetIndex(index);
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
        hasName = true;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
        hasIndex = true;
    }

    public FontDefinition FindDefinition(FontSource source)
    {
        int position = 0;
        // When both criteria are set, both tests run for each definition and whichever matches
        // first wins. The position counts every definition, including those that fail the name
        // test.
        foreach (FontDefinition definition in source.GetFontDefinitions())
        {
            if (hasName && definition.FontName == name)
            {
                return definition;
            }
            if (hasIndex && position == index)
            {
                return definition;
            }
            position++;
        }
        return null;
    }
}
