/*
 * Attribute that keeps its constructor's name in a read-only field.
 */
using System;

internal sealed class SourceNameAttribute : System.Attribute
{
    private readonly string name;
    public SourceNameAttribute(string name)
    {
        this.name = name;
    }
}
