/*
 * An attribute that records one to three strings in Names, in argument order. Its usage permits it
 * once on any target and lets subclasses inherit it.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
[PortingNoteAttribute4("Autoporter attribute - not needed in java.")]
internal sealed class PortingNoteAttribute3 : Attribute
{
    private string[] names;

    public PortingNoteAttribute3(string a)
    {
        Names = new string[] { a };
    }

    public PortingNoteAttribute3(string a, string b)
    {
        Names = new string[] { a, b };
    }

    public PortingNoteAttribute3(string a, string b, string c)
    {
        Names = new string[] { a, b, c };
    }

    public string[] Names
    {
        get
        {
            return names;
        }

        set
        {
            // The public setter can replace the constructor's array entirely.
            names = value;
        }
    }
}
