/*
 * Describes the target file types reachable from a source file type and splits them into primary
 * and secondary targets. All, Primary and Secondary each re-enumerate the shared _conversions
 * collection lazily on every access, so they reflect its current contents. Equality components are
 * Source followed by the All sequence.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GalnoRas.Conversion.Contracts;

[ExcludeFromCodeCoverage]
public sealed partial class PossibleConversions : ValueObject
{
    public FileType Source { get; init; }

    /// <summary>
    /// Projects each conversion, in stored order, into a TargetConversion holding its target type
    /// and its primary flag.
    /// </summary>
    public IEnumerable<TargetConversion> All
    {
        get
        {
            foreach (var conversion in this._conversions)
            {
                yield return new TargetConversion(conversion.GetTargetType(), conversion.IsPrimary());
            }
        }
    }

    /// <summary>
    /// Primary and Secondary filter the same conversions on IsPrimary with opposite tests, so
    /// together they yield every target type.
    /// </summary>
    public IEnumerable<FileType> Primary
    {
        get
        {
            foreach (var conversion in this._conversions)
            {
                if (conversion.IsPrimary())
                {
                    yield return conversion.GetTargetType();
                }
            }
        }
    }

    public IEnumerable<FileType> Secondary
    {
        get
        {
            foreach (var conversion in this._conversions)
            {
                if (!conversion.IsPrimary())
                {
                    yield return conversion.GetTargetType();
                }
            }
        }
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Source;

        yield return this.All;
    }
}
