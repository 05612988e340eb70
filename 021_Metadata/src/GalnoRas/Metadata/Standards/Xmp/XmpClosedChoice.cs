/*
 * Base class for closed-choice XMP values that wrap a single value. Equality and hash codes depend
 * only on that value, and ToString formats it with the invariant culture.
 */
namespace GalnoRas.Metadata.Standards.Xmp;

using System;
using System.Globalization;

public abstract class XmpClosedChoice<T> : IEquatable<XmpClosedChoice<T>>
{
  private readonly T value;

  internal XmpClosedChoice(T value)
  {
    this.value = value;
  }

  internal T GetValue()
  {
    return this.value;
  }

  public override int GetHashCode()
  {
    XmpClosedChoice<T> xmpClosedChoice = this;
    // A null value hashes to 0, so every null-valued instance lands in the same bucket.
    if ((object) xmpClosedChoice.value == null)
      return 0;
    T obj = xmpClosedChoice.value;
    return obj.GetHashCode();
  }

  public override bool Equals(object obj)
  {
    return this.Equals(obj as XmpClosedChoice<T>);
  }

  /// <summary>
  /// The runtime type isn't checked, so subclasses sharing T are equal when their values match. A
  /// reference match short-circuits to true before Object.Equals compares the values.
  /// </summary>
  public bool Equals(XmpClosedChoice<T> other)
  {
    if (other == null)
      return false;
    if (this == other)
      return true;
    return Object.Equals(this.value, other.value);
  }

  public override string ToString()
  {
    XmpClosedChoice<T> xmpClosedChoice = this;
    return string.Format((IFormatProvider) CultureInfo.InvariantCulture, StringTable.GetTagName(-510277516), (object) xmpClosedChoice.value);
  }
}
