/*
 * Wraps an immutable DER sequence of ShapeEffect items behind WritableContent. Factories build it
 * from a ShapeEffect, an array, an arbitrary object, or a parsed stream. Parsed elements go
 * through ShapeEffect.Convert. Append never changes the instance it is called on; it returns a new
 * one. Open hands out the underlying sequence.
 */
using System;
using System.Collections.Generic;

internal sealed class CompositeEffect : WritableContent
{
    private readonly Asn1Collection items;

    /// <summary>
    /// Used by the parsing factories. Each element is converted to a ShapeEffect when the sequence
    /// is built.
    /// </summary>
    private CompositeEffect(Asn1Collection collection)
    {
        items = DerSequence.Create(collection, ShapeEffect.Convert);
    }

    public CompositeEffect(ShapeEffect effect)
    {
        items = new DerSequence(effect);
    }

    public CompositeEffect(ShapeEffect[] effects)
    {
        ShapeEffect[] array = effects;
        items = DerSequence.Create(array);
    }

    public static CompositeEffect FromObject(object source)
    {
        if (source == null)
        {
            return null;
        }
        // An existing CompositeEffect is returned as it is, not copied.
        if (source is CompositeEffect result)
        {
            return result;
        }
        return new CompositeEffect(Asn1Collection.FromObject(source));
    }

    public static CompositeEffect FromSource(CellRangeExpression source, bool isExplicit)
    {
        return new CompositeEffect(Asn1Collection.FromStream(source, isExplicit));
    }

    public static CompositeEffect FromAlternateSource(CellRangeExpression source, bool isExplicit)
    {
        // Uses the optional stream reader, unlike FromSource.
        return new CompositeEffect(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    /// <summary>
    /// Builds a vector sized Count + 1 holding the old items plus the new effect, so the original
    /// sequence is left unchanged.
    /// </summary>
    public CompositeEffect Append(ShapeEffect effect)
    {
        if (effect == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301733229));
        }
        Asn1Vector vector = new Asn1Vector(items.Count + 1);
        vector.AddAll((IReadOnlyCollection<WritableContent>)items);
        vector.Add(effect);
        return new CompositeEffect(new DerSequence(vector));
    }

    public override BinaryObject Open()
    {
        return items;
    }
}
