/*
 * COM-visible store with a settable UrlResolver key and a read-only fjy value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.InterfaceIsIInspectable)]
internal interface IKeyedStore
{
    UrlResolver GetKey();
    void SetKey(UrlResolver p0);
    fjy GetValue();
}
