using System.Collections.Generic;

/// <summary>
/// The dictionary is created lazily on the first add. Lookups before that report a missing key.
/// </summary>
internal sealed class StringTable
{
    private Dictionary<string, string> entries;

    #region Public API
    internal void AddEntry(string key, string description)
    {
        if (this.entries == null)
            this.entries = new Dictionary<string, string>();

        // Dictionary.Add throws when the key is already present.
        this.entries.Add(key, description);
    }

    internal bool HasEntry(string key)
    {
        if (this.entries == null || this.entries.ContainsKey(key) == false)
            return false;

        return true;
    }

    internal string GetEntry(string key)
    {
        if (this.entries == null || this.entries.ContainsKey(key) == false)
            return null;

        return this.entries[key];
    }
    #endregion
}
