/*
 * Holds a connection's name and enabled flag. The constructor sets both through private setters,
 * so they cannot change afterwards. A null name is rejected with ArgumentNullException.
 */
using System;

internal sealed class ConnectionEntry
{

    //Attributes of this class
    private string name;
    private bool enabled;

    //Constructor
    internal ConnectionEntry(string name, bool enabled)
    {
        if (name == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231295460));
        }
        this.SetName(name);
        this.SetEnabled(enabled);

    }

    //Properties of the class
    
    internal string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }
}
