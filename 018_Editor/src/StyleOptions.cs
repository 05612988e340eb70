/*
 * Stores four option values in private fields, each read and written by a Get/Set pair with no
 * checks. Each getter returns null or false until its matching setter runs.
 */
using System.Collections.Generic;

internal sealed class StyleOptions
{
    private string inputControlsClassName;

    private bool enableLanguageInformation;

    private string pathToYUI3Directory;

    private IList<string> pathToJsExecutablesForMath;

    internal string GetFontFamily()
    {
        return this.inputControlsClassName;
    }

    internal void SetFontFamily(string value)
    {
        this.inputControlsClassName = value;
    }

    internal bool GetEmbedFonts()
    {
        return this.enableLanguageInformation;
    }

    internal void SetEmbedFonts(bool value)
    {
        this.enableLanguageInformation = value;
    }

    internal string GetFallbackFont()
    {
        return this.pathToYUI3Directory;
    }

    internal void SetFallbackFont(string value)
    {
        this.pathToYUI3Directory = value;
    }

    internal IList<string> GetFontFamilyList()
    {
        return this.pathToJsExecutablesForMath;
    }

    /// <summary>
    /// Keeps a reference to the caller's list, so later edits to that list show through
    /// GetFontFamilyList.
    /// </summary>
    internal void SetFontFamilyList(IList<string> value)
    {
        this.pathToJsExecutablesForMath = value;
    }
}
