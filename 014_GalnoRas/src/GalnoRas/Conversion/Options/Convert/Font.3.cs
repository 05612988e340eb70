/*
 * Serializable value object holding font settings, each nullable and settable. Equality compares
 * family name, size, bold, italic and underline in that order.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert;

[System.Serializable]
public class Font : ValueObject
{
    public string? FamilyName { get; set; }

    public float? Size { get; set; }

    public bool? Bold { get; set; }

    public bool? Italic { get; set; }

    public bool? Underline { get; set; }

    /// <summary>
    /// Because every property has a public setter, changing one after construction changes this
    /// instance's equality.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.FamilyName;

        yield return this.Size;

        yield return this.Bold;

        yield return this.Italic;

        yield return this.Underline;
    }
}
