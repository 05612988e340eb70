/*
 * Wires a ConversionPipeline2 pipeline for converting every compression file type to spreadsheet
 * types, handing the base three step sequences that are each built from an enumerator with -2. The
 * target list is whatever FileType.GetFromArray yields for
 * SpreadsheetFileType.ExcludedTargetTypes. ArrayValue is a ValueBase2 that passes kind code 9 to
 * its base and stores a System.Array. It can be cloned, or filled from another ArrayValue (kind 9)
 * or from an AngleOption (kind 7).
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class CompressionSpreadsheetConverter : ConversionPipeline2
{
    public CompressionSpreadsheetConverter(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Source and target sets are built once, when the class is first used, and are exposed as
    /// SupportedFrom pairs.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<CompressionFileType>(),
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes)
            );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new DocumentItemEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new DocumentRecordEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new NodeEnumerator(-2);
    }
}

internal sealed class ArrayValue : ValueBase2
{
    /// <summary>
    /// Set only through SetItems, SetValue, Clone or CopyFrom, and may be null until one of them
    /// runs.
    /// </summary>
    private System.Array items;

    public ArrayValue() : base(9)
    {
    }

    public System.Array GetItems()
    {
        return items;
    }

    public void SetItems(System.Array value)
    {
        items = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public sealed override object GetValue()
    {
        return GetItems();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public sealed override void SetValue(object value)
    {
        SetItems((System.Array)value);
    }

    /// <summary>
    /// The clone shares the same array instance, because SetItems only stores the reference; it
    /// also carries over the jgf() result through dgb.
    /// </summary>
    public sealed override ValueBase2 Clone()
    {
        ArrayValue copy = new ArrayValue();
        copy.SetItems(items);
        copy.dgb(jgf());
        return copy;
    }

    public sealed override ValueBase2 CopyFrom(ValueBase2 value)
    {
        // This runs before the kind check, so an unsupported kind still changes this value before
        // the exception is thrown.
        this.dgb(value.jgf());
        int kind = value.dgb();
        switch (kind)
        {
            case 7:
                // Kind 7 is an AngleOption whose gyv() result must be castable to System.Array,
                // otherwise the cast throws InvalidCastException.
                SetItems((System.Array)((AngleOption)value).gyv());
                break;
            case 9:
                SetItems(((ArrayValue)value).GetItems());
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }
}
