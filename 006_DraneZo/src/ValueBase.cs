/*
 * A base for typed values whose subclasses supply hashing, a typed clone and typed equality. The
 * non-generic Clone and Equals(object) forward to those typed members.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
abstract class ValueBase<T> : RefCountedBase,
ITypedValue<T>,
IIdentifiers,
ICounter4,
ICopyable2<T>,
ICloneable,
IEquatable<T>
{
    public abstract int ComputeHash();
    public abstract T Clone();
    object ICloneable.Clone()
    {
        return (Clone());
    }
    public abstract bool Equals(T other);
    /// <summary>
    /// Reference equality returns true at once; any other argument is cast to T, so an object of an
    /// unrelated type throws InvalidCastException.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == (object)obj)
        {
            return (true);
        }

        return (this.Equals((T)obj));
    }
}
