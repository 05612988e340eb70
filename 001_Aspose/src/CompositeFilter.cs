/*
 * Wraps a non-empty collection of filter items as one DerSequence, which Open hands back as this
 * object's content. Items can come from a caller's list, from an arbitrary object through Wrap, or
 * from a stream through CreateFrom and CreateFromAlternate. Every element is converted with
 * FilterFactory.Convert when the sequence is built.
 */
using System;
using System.Collections.Generic;

internal sealed class CompositeFilter : WritableContent
{
    private readonly DerSequence root;

    /// <summary>
    /// Only the count is checked here; a null collection is not tested before Count is read.
    /// </summary>
    private CompositeFilter(Asn1Collection events)
    {
        if (events.Count < 1)
        {
            throw new ArgumentException("events count cannot be less than 1!", "events");
        }

        root = DerSequence.FromCollection(events, FilterFactory.Convert);
    }

    /// <summary>
    /// Rejects a null or empty list before the sequence is built, so root is never an empty
    /// sequence.
    /// </summary>
    public CompositeFilter(IList<FilterFactory> events)
    {
        if (events == null)
        {
            throw new ArgumentNullException("events");
        }

        if (events.Count < 1)
        {
            throw new ArgumentException("events count cannot be less than 1!", "events");
        }

        root = DerSequence.FromItems<WritableContent>((IReadOnlyCollection<WritableContent>)Asn1Vector.Create((IEnumerable<WritableContent>)events), FilterFactory.Convert);
    }

    /// <summary>
    /// A null input yields null rather than throwing. An existing CompositeFilter is returned as
    /// the same instance, not rebuilt. Anything else goes through Asn1Collection.FromObject and the
    /// private constructor's count check.
    /// </summary>
    public static CompositeFilter Wrap(object events)
    {
        if (events == null)
        {
            return null;
        }

        CompositeFilter filter = events as CompositeFilter;
        if (filter != null)
        {
            return filter;
        }

        return new CompositeFilter(Asn1Collection.FromObject(events));
    }

    public static CompositeFilter CreateFrom(CellRangeExpression expression, bool explicitTagged)
    {
        return new CompositeFilter(Asn1Collection.FromStream(expression, explicitTagged));
    }

    /// <summary>
    /// Differs from CreateFrom only in reading with Asn1Collection.FromStreamOptional.
    /// </summary>
    public static CompositeFilter CreateFromAlternate(CellRangeExpression expression, bool explicitTagged)
    {
        return new CompositeFilter(Asn1Collection.FromStreamOptional(expression, explicitTagged));
    }

    /// <summary>
    /// Returns the sequence built at construction; no new object is made per call.
    /// </summary>
    public override BinaryObject Open()
    {
        return root;
    }
}
