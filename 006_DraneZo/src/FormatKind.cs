/*
 * Wraps FormatCodeValue in four shared static instances and maps each kind to a display string
 * taken from StringTable5. The constructor is private, so callers use these instances instead of
 * creating new ones.
 */
using System;

internal sealed class FormatKind
{
    private FormatCodeValue kind;

    private FormatKind(FormatCodeValue value)
    {
        SetKind(value);
    }

    /// <summary>
    /// Each instance is built through SetKind. All four are public static fields that every caller
    /// shares.
    /// </summary>
    public static FormatKind Unspecified = new FormatKind(FormatCodeValue.Unspecified);
    public static FormatKind Primary = new FormatKind(FormatCodeValue.Primary);
    public static FormatKind Secondary = new FormatKind(FormatCodeValue.Secondary);
    public static FormatKind Tertiary = new FormatKind(FormatCodeValue.Tertiary);

    public FormatCodeValue GetKind()
    {
        return kind;
    }

    public void SetKind(FormatCodeValue value)
    {
        kind = value;
    }

    public String DisplayName()
    {
        switch (GetKind())
        {
            case FormatCodeValue.Unspecified:
                // An unspecified kind takes the default name from DefaultName instead of a lookup
                // of its own.
                return DefaultName();
            case FormatCodeValue.Primary:
                return StringTable5.Lookup(-844872609);
            case FormatCodeValue.Secondary:
                return StringTable5.Lookup(-844872609);
            case FormatCodeValue.Tertiary:
                return StringTable5.Lookup(-844872704);
            default:
                // Any FormatCodeValue outside the four cases above throws instead of returning a
                // name.
                throw new NotSupportedException(StringTable5.Lookup(-844872652));
        }
    }

    private static String DefaultName()
    {
        return StringTable5.Lookup(-844872491);
    }
}
