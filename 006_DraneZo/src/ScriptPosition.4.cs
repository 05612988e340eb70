/// <summary>Fonts are displayed with a superscript, subscript or regular baseline.</summary>
internal enum ScriptPosition
{
    /// <summary>Subscript: The text is below the baseline.</summary>
    Subscript,
    /// <summary>Superscript: The text is above the baseline.</summary>
    Superscript,
    /// <summary>Regular: The text is at the normal position of the baseline.</summary>
    Regular
}
