/*
 * Attribute that attaches one free-text description to a declaration. It may appear once per
 * target and is not inherited. It can mark classes, structs, enums, interfaces, delegates,
 * constructors, methods, properties, fields and events, but not assemblies, modules, parameters,
 * return values or generic parameters.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Class
                       | System.AttributeTargets.Struct
                       | System.AttributeTargets.Enum
                       | System.AttributeTargets.Constructor
                       | System.AttributeTargets.Method
                       | System.AttributeTargets.Property
                       | System.AttributeTargets.Field
                       | System.AttributeTargets.Event
                       | System.AttributeTargets.Interface
                       | System.AttributeTargets.Delegate,
    AllowMultiple = false, Inherited = false)]
[PortingNote("Autoporter functionality. Not needed in java.")]
internal sealed class PortingNoteAttribute : System.Attribute
{
    private string description;

    public PortingNoteAttribute(string description)
    {
        this.description = description;
    }

    public string Description
    {
        get
        {
            PortingNoteAttribute self = this;
            string result = self.description;
            return result;
        }

        // The public setter also allows the description to be given as a named argument.
        set { description = value; }
    }
}
