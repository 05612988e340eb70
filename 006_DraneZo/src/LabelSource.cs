/*
 * Holds a settable name, falling back to a decoded default when it is empty.
 */
using System;

internal sealed class LabelSource : RequiredText
{
    private string name;

    internal override string __n55e29b033c97cfbecee89764()
    {
        if (string.IsNullOrEmpty(name))
            return StringDecoder2.GetString(1581212612);
        else
            return name;
    }

    /// <summary>
    /// Stores the value unchecked; null or empty triggers the fallback.
    /// </summary>
    internal override void WriteName(String value)
    {
        name = value;
    }
}
