/*
 * A filter with a string-table name; invoking it calls one container method and returns true.
 */
using System;

[Serializable]
internal sealed class DefaultSessionFilter : fja
{
    public override string __n3c2d9c03399d361af1d2bc1b() => StringTable2.GetString2(2121798217);

    public override bool __n79a78b8945cca7949f6b6e85(Container container)
    {
        container.__nb0a37dfcba168044356195ee();
        return true;
    }
}
