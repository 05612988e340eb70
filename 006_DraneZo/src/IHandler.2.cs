/*
 * Abstract contract for stream loaders that advertise file extensions. HasExtension scans
 * GetExtensions with string Equals, which is an ordinal, case-sensitive match, and returns false
 * for an empty list.
 */
using System;
using System.IO;

internal abstract class IHandler
{
    public abstract NodeVisitor3 Load(ColorValue4 source, System.IO.Stream stream);

    public abstract bool HasCapability();

    public abstract string[] GetExtensions();

    public bool HasExtension(string extension)
    {
        foreach (string candidate in GetExtensions())
        {
            if (candidate.Equals(extension))
            {
                return true;
            }
        }
        return false;
    }
}
