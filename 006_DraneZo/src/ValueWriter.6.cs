/*
 * Abstract writer for one struct type, with overloads that add one or several string-keyed object
 * pairs.
 */
using System.Collections.Generic;

#nullable disable
internal abstract class ValueWriter<T0> : TextMetricsBase where T0 : struct
{
  public abstract void Write(
    T0 p0);

  public abstract void Write(
    T0 p0,
    KeyValuePair<string, object> p1);

  public abstract void Write(
    T0 p0,
    KeyValuePair<string, object>[] p1);
}
