/*
 * Pairs a LightingSchemeType value with a wrapper object. It offers twelve shared static
 * instances, one for each listed scheme, and a constructor that maps a scheme name to its type.
 * Only the constructors set the scheme, and Type only reads it, so an instance keeps its scheme
 * for its whole life. Because each static field is its own instance, code that compares schemes
 * should compare Type rather than object references.
 */
using System;

namespace DraneZo.Annotations;

public class PDF3DLightingScheme
{
    private LightingSchemeType _scheme;
    
    public PDF3DLightingScheme(LightingSchemeType type)
    {
        _scheme = type;
    }

    /// <summary>
    /// Each field is created once, when the class is first used, and the field itself is shared by
    /// all callers.
    /// </summary>
    public static PDF3DLightingScheme Artwork = new PDF3DLightingScheme(LightingSchemeType.Artwork);
    public static PDF3DLightingScheme None = new PDF3DLightingScheme(LightingSchemeType.None);
    public static PDF3DLightingScheme White = new PDF3DLightingScheme(LightingSchemeType.White);
    public static PDF3DLightingScheme Day = new PDF3DLightingScheme(LightingSchemeType.Day);
    public static PDF3DLightingScheme Night = new PDF3DLightingScheme(LightingSchemeType.Night);
    public static PDF3DLightingScheme Hard = new PDF3DLightingScheme(LightingSchemeType.Hard);
    public static PDF3DLightingScheme Primary = new PDF3DLightingScheme(LightingSchemeType.Primary);
    public static PDF3DLightingScheme Blue = new PDF3DLightingScheme(LightingSchemeType.Blue);
    public static PDF3DLightingScheme Red = new PDF3DLightingScheme(LightingSchemeType.Red);
    public static PDF3DLightingScheme Cube = new PDF3DLightingScheme(LightingSchemeType.Cube);
    public static PDF3DLightingScheme CAD = new PDF3DLightingScheme(LightingSchemeType.CAD);
    public static PDF3DLightingScheme Headlamp = new PDF3DLightingScheme(LightingSchemeType.Headlamp);
    
    public LightingSchemeType Type
    {
        get
        {
            return _scheme;
        }
    }
    /// <summary>
    /// Matching is exact and case-sensitive: "Day" gives Day, while "day", null or any unlisted
    /// name throws ArgumentException.
    /// </summary>
    public PDF3DLightingScheme(string typeName)
    {
        switch (typeName)
        {
            case "Artwork":
                _scheme = LightingSchemeType.Artwork;
                break;
            case "None":
                _scheme = LightingSchemeType.None;
                break;
            case "White":
                _scheme = LightingSchemeType.White;
                break;
            case "Day":
                _scheme = LightingSchemeType.Day;
                break;
            case "Night":
                _scheme = LightingSchemeType.Night;
                break;
            case "Hard":
                _scheme = LightingSchemeType.Hard;
                break;
            case "Primary":
                _scheme = LightingSchemeType.Primary;
                break;
            case "Blue":
                _scheme = LightingSchemeType.Blue;
                break;
            case "Red":
                _scheme = LightingSchemeType.Red;
                break;
            case "Cube":
                _scheme = LightingSchemeType.Cube;
                break;
            case "CAD":
                _scheme = LightingSchemeType.CAD;
                break;
            case "Headlamp":
                _scheme = LightingSchemeType.Headlamp;
                break;
            default:
                throw new ArgumentException("Unknown type!");
        }
    }
}
