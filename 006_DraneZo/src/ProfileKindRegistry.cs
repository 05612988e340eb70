/*
 * Defines a keyword-valued, inherited property under the key name "PageNumber". Its keywords map
 * five profile names to palette values through one static registry.
 */
using System.Runtime.CompilerServices;

internal sealed class ProfileKindRegistry : NamedResolver
{
    // Fields
    private static Registry2<CssValue3> profiles = new Registry2<CssValue3> { 
        { "A3", ValueCatalog.Palette.ProfileA3 },
        { 
            "A3Handicap",
            ValueCatalog.Palette.ProfileA3Handicap
        },
        { 
            "A3Rotated",
            ValueCatalog.Palette.ProfileA3Rotated
        },
        { 
            "A4",
            ValueCatalog.Palette.ProfileA4
        },
        { 
            "A4Handicap",
            ValueCatalog.Palette.ProfileA4Handicap
        }
    };

    // Properties
    [SpecialName]
    public override string GetKeyName()
    {
        return "PageNumber";
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value is the entry that "A3Handicap" maps to in the same registry.
        return ValueCatalog.Palette.ProfileA3Handicap;
    }

    public override Registry2<CssValue3> GetKeywordMap()
    {
        // Returns the static registry itself, so every instance and caller shares one map.
        return profiles;
    }
}
