/*
 * Base for collections of raw-format tag descriptors: subclasses supply the enumeration and use
 * the protected helpers to build each RawTagDescriptor.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;
using System.Collections;
using System.Collections.Generic;

internal abstract class RawTagCollection : IEnumerable<PropertyDescriptor>, IEnumerable
{
    /// <summary>
    /// Each call gives the descriptor its own new ValueInterpreterBase instance.
    /// </summary>
    protected RawTagDescriptor CreateDefaultInterpretedTag(uint a, RawTagType b, PropertyAccessLevels l, PropertyTag[] x)
    {
        return new RawTagDescriptor(a, b, l, new ValueInterpreterBase(), x);
    }

    /// <summary>
    /// This helper fixes the tag type to RawTagType.Ascii for every tag it builds.
    /// </summary>
    protected RawTagDescriptor CreateRawTypeTag(uint a, PropertyAccessLevels b, PropertyTag[] l)
    {
        return new RawTagDescriptor(a, RawTagType.Ascii, b, l);
    }

    protected RawTagDescriptor CreatePlainTag(uint a, RawTagType b, PropertyAccessLevels l, PropertyTag[] x)
    {
        return new RawTagDescriptor(a, b, l, x);
    }

    protected RawTagDescriptor CreateInterpretedTag(uint a, RawTagType b, PropertyAccessLevels l, ValueInterpreter x, PropertyTag[] y)
    {
        return new RawTagDescriptor(a, b, l, x, y);
    }

    public abstract IEnumerator<PropertyDescriptor> GetEnumerator();

    /// <summary>
    /// The non-generic enumerator forwards to the abstract generic one, so subclasses implement
    /// only that one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
