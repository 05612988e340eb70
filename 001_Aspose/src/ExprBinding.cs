/*
 * Pairs a required object identifier with optional content and encodes them as a DER sequence of
 * one or two elements. The factory methods accept an existing instance, an arbitrary object or a
 * source expression, and they convert the last two through Asn1Collection before construction.
 */
#pragma warning disable CS1591

using System;


internal sealed partial class ExprBinding
    : WritableContent
{
    private readonly ObjectIdentifier primaryId;

    private readonly WritableContent secondaryContent;

    public ExprBinding(ObjectIdentifier id, WritableContent content)
    {
        // The identifier is required; content may be null, and a null content later drops the
        // second element from Open.
        primaryId = id ?? throw new System.ArgumentNullException(StringTable.xjd(-301759757));
        secondaryContent = content;
    }

    /// <summary>
    /// These static identifiers are aliases of existing keys from ChartRecordKeys and CoreMembers.
    /// </summary>
    public static readonly ObjectIdentifier PrimaryMode = ChartRecordKeys.ChartKey092;

    public static readonly ObjectIdentifier SecondaryMode = ChartRecordKeys.ChartKey093;

    public static readonly ObjectIdentifier TertiaryMode = ChartRecordKeys.ChartKey094;

    public static readonly ObjectIdentifier QuaternaryMode = CoreMembers.bzrt;

    public static readonly ObjectIdentifier SenaryMode = ChartRecordKeys.ChartKey031;

    public static readonly ObjectIdentifier SeptenaryMode = ChartRecordKeys.ChartKey032;

    /// <summary>
    /// Returns null for null and the same instance when obj is already an ExprBinding. Anything
    /// else gets a new instance built from Asn1Collection.FromObject.
    /// </summary>
    public static ExprBinding FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        ExprBinding binding = obj as ExprBinding;
        if (binding != null)
        {
            return binding;
        }

        return new ExprBinding(Asn1Collection.FromObject(obj));
    }

    public static ExprBinding FromSource(CellRangeExpression source, bool isExplicit)
    {
        return new ExprBinding(Asn1Collection.FromStream(source, isExplicit));
    }

    /// <summary>
    /// Differs from FromSource only in calling Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ExprBinding FromSourceStrict(CellRangeExpression source, bool isExplicit)
    {
        return new ExprBinding(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public ObjectIdentifier GetPrimary()
    {
        return primaryId;
    }

    public BinaryObject ToSecondary()
    {
        // Returns null instead of throwing when no content was supplied.
        return secondaryContent?.Open();
    }

    /// <summary>
    /// Without content, the sequence holds only the identifier, so it encodes one element instead
    /// of two.
    /// </summary>
    public override BinaryObject Open()
    {
        if (secondaryContent != null)
        {
            return new DerSequence((WritableContent)primaryId, secondaryContent);
        }

        return new DerSequence((WritableContent)primaryId);
    }
}
