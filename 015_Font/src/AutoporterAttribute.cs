/*
 * Declares an attribute that carries one description string. It can be applied once to a class,
 * struct, enum or interface and is not inherited. The constructor sets the string, and the
 * property can read or replace it.
 */
using System;

[global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
[PortingNote("Autoporter functionality. Not needed in java.")]
internal sealed class AutoporterAttribute : Attribute
{
    private string description;

    public AutoporterAttribute(string description)
    {
        this.description = description;
    }

    public string Description
    {
        get {
            return description;
        }
        set => description = value;
    }
}
