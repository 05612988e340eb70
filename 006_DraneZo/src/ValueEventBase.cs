/*
 * Abstract Dispatch overloads deliver a struct value alone, with one key-value pair, or with an
 * array of key-value pairs.
 */
using System.Collections.Generic;
using System.Security;
using System.Xml.XPath;

abstract class ValueEventBase<T0> : ElementNameSource
    where T0 : struct
{
    public abstract void Dispatch(T0 p0);

    public abstract void Dispatch(T0 p0, KeyValuePair<string, object> p1);

    public abstract void Dispatch(T0 p0, KeyValuePair<string, object>[] p1);
}
