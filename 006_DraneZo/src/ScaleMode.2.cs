/*
 * Works as a closed enumeration: six static ScaleMode instances each pair a stored name with an
 * integer from 0 to 5. Parse maps a string to the instance whose stored name matches, and
 * FromValue maps an integer to the instance with that value; both throw ArgumentException when
 * nothing matches.
 */
using System;

internal sealed class ScaleMode
{
    private string enumName;
    private int enumValue;

    #region Enumerations

    /// <summary>
    /// The class is sealed and its constructor is not public, so only the static fields below
    /// create instances.
    /// </summary>
    protected ScaleMode(string name, int value)
    {
        enumName = name;
        enumValue = value;
    }

    /// <summary>
    /// Parse compares against these stored names, not the field names, so Parse("CloseGaps")
    /// returns Fill while Parse("Fill") throws.
    /// </summary>
    public static ScaleMode Fit = new ScaleMode("ImagePlacementStacking", 0);
    public static ScaleMode Fill = new ScaleMode("CloseGaps", 1);
    public static ScaleMode Default = new ScaleMode("Default", 2);
    public static ScaleMode Center = new ScaleMode("None", 3);
    public static ScaleMode Tile = new ScaleMode("LandscapeImagePlacement", 4);
    public static ScaleMode None = new ScaleMode("PortraitImagePlacement", 5);

    public static ScaleMode Parse(string _name)
    {
        // Both sides are lowered, so "default" and "DEFAULT" both return Default. A null argument
        // throws NullReferenceException before any case is tried.
        switch (_name.ToLower())
        {
            case var lowered when lowered == Fit.GetName().ToLower():
                return Fit;
            case var lowered when lowered == Fill.GetName().ToLower():
                return Fill;
            case var lowered when lowered == Default.GetName().ToLower():
                return Default;
            case var lowered when lowered == Center.GetName().ToLower():
                return Center;
            case var lowered when lowered == Tile.GetName().ToLower():
                return Tile;
            case var lowered when lowered == None.GetName().ToLower():
                return None;
            default:
                throw new ArgumentException("The value of the enum PdfMultiPageFormat does not exist!" + _name);
        }
    }

    public static ScaleMode FromValue(int value)
    {
        // Cases compare against each instance's stored value, so FromValue(3) returns Center, and
        // any value outside 0 to 5 throws ArgumentException.
        switch (value)
        {
            case var _ when value == Fit.GetValue():
                return Fit;
            case var _ when value == Fill.GetValue():
                return Fill;
            case var _ when value == Default.GetValue():
                return Default;
            case var _ when value == Center.GetValue():
                return Center;
            case var _ when value == Tile.GetValue():
                return Tile;
            case var _ when value == None.GetValue():
                return None;
            default:
                throw new ArgumentException("The value of the enum PdfMultiPageFormat does not exist!" + value.ToString());
        }
    }

    public string GetName()
    {
        return enumName;
    }

    public int GetValue()
    {
        return enumValue;
    }

    #endregion
}
