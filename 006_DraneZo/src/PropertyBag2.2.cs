/*
 * Labelled set of string-to-string values held in public fields.
 */
using System.Collections.Generic;
internal sealed class PropertyBag2
{
    #region Internals

    public string Label;
    public Dictionary<string, string> Values;

    #endregion
}
