using System;

/// <summary><b>internal</b>This class holds an indexed, named value</summary>
internal sealed class NamedValue
{
    internal Int32 Index;

    internal String Name;

    internal Object Value;

    /// <summary><b>internal</b>Parameterized constructor of this class</summary>
    /// <param name="index">index</param>
    /// <param name="name">name</param>
    /// <param name="value">value</param>
    internal NamedValue(Int32 index, String name, Object value)
    {
        Index = index;
        Name = name;
        Value = value;
    }

    /// <summary>
    /// Both null and the empty string count as having no name.
    /// </summary>
    internal Boolean HasName()
    {
        return this.Name != null && this.Name != String.Empty;
    }
}
