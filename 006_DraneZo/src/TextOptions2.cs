/*
 * Holds text options whose strings start empty, whose flags start false and whose Values list
 * starts empty, so no field is null on creation.
 */
using System.Collections.Generic;

internal class TextOptions2
{
    internal string Title = string.Empty;

    internal string Subject = string.Empty;

    internal bool IsVertical = false;

    internal bool IsUnicode = false;

    internal string Keywords = string.Empty;

    internal bool IsEmbedded = false;

    internal List<string> Values = new List<string>();
}
