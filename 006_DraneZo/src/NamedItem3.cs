/*
 * Holds one mutable name string behind virtual accessors that subclasses may override.
 */
using System;

internal class NamedItem3
{
    private String name;

    public virtual String GetName()
    {
        return name;
    }

    public virtual void SetName(String value)
    {
        name = value;
    }
}
