using System.Collections.Generic;

/// <summary>
/// Represents a list of strings.
/// </summary>
internal sealed class StringList : List<string> {
    /// <summary>
    /// Forwards to Add; null and duplicate values are accepted.
    /// </summary>
    public void Append(string value) {
        Add(value);
    }
}
