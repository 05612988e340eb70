/*
 * Holds a path string, an on/off flag, and a list of names that grows without adding duplicates.
 * GetItems returns the live list, which stays null until AddItems first gets a non-empty array.
 */
using System.Collections.Generic;

internal sealed class OptionStore
{
    private string path;
    private bool usesCompleteDataPath;
    private IList<string> repeatableSubnodeNames;

    internal string GetText()
    {
        return path;
    }

    public void SetText(string path)
    {
        this.path = path;
    }

    internal bool IsEnabled()
    {
        return usesCompleteDataPath;
    }

    public void SetEnabled(bool useCompleteDataPath)
    {
        this.usesCompleteDataPath = useCompleteDataPath;
    }

    /// <summary>
    /// An empty array is ignored. The first non-empty call copies the names as given, duplicates
    /// included. Later calls add only names that are not already present, compared by string
    /// equality.
    /// </summary>
    public void AddItems(string[] names)
    {
        if (names.Length == 0)
        {
            return;
        }
        if (repeatableSubnodeNames == null)
        {
            repeatableSubnodeNames = new List<string>(names);
            return;
        }
        foreach (string name in names)
        {
            if (!repeatableSubnodeNames.Contains(name))
            {
                repeatableSubnodeNames.Add(name);
            }
        }
    }

    internal IList<string> GetItems()
    {
        return repeatableSubnodeNames;
    }

    /// <summary>
    /// The list must exist first: before any non-empty AddItems call, repeatableSubnodeNames is
    /// null.
    /// </summary>
    public void ClearItems()
    {
        repeatableSubnodeNames.Clear();
    }
}
