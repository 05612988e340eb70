/*
 * Exposes CacheObject operations through a binding. RegisterMethods pairs each xmu key with a
 * handler; handlers read positional ResultValue arguments, cast each aabo result to string and
 * forward them to a CacheObject member, wrapping any result with dvgx.
 */
using System;

using static StringTable;
using String = System.String;



internal sealed class CacheBindings : BindingBase<CacheObject>
{
    public CacheBindings(BindingContext a) : base(a)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ProxyName()
    {
        return xmu(1666231488);
    }

    protected override void RegisterMethods(BindingRegistry<CacheObject>.Registrar a)
    {
        a.dvha(xmu(1666231514), SetTag);
        a.dvha(xmu(1666231533), RemoveTag);
        a.dvha(xmu(1666577034), GetTag);
        a.dvha(xmu(1666231536), GetTags);
        // Follows the same pattern as GetTag: it reads one path, calls akuc, and wraps the result.
        a.dvha(xmu(1666231427), (CacheObject c, ResultValue[] b) =>
        {
            var path = (string)b[0].aabo();
            var res = c.akuc(path);
            return dvgx(res);
        });
        a.dvha(xmu(1666231433), WriteMeta);
        a.dvha(xmu(1666231455), SaveXmp);
    }

    private void SetTag(CacheObject a, ResultValue[] b)
    {
        // A non-string aabo result makes this cast throw InvalidCastException.
        var path = (string)b[0].aabo();
        // Expects at least two arguments; a shorter array throws IndexOutOfRangeException before
        // akua runs.
        var tag = (string)b[1].aabo();
        a.akua(path, tag);
    }

    private void RemoveTag(CacheObject a, ResultValue[] b)
    {
        var path = (string)b[0].aabo();
        a.zyv(path);
    }

    private ResultValue GetTag(CacheObject a, ResultValue[] b)
    {
        var path = (string)b[0].aabo();
        var res = a.zyx(path);
        return dvgx(res);
    }

    private ResultValue GetTags(CacheObject a, ResultValue[] b)
    {
        var path = (string)b[0].aabo();
        var res = a.akub(path);
        return dvgx(res);
    }

    private void WriteMeta(CacheObject a, ResultValue[] b)
    {
        var path = (string)b[0].aabo();
        var value = (string)b[1].aabo();
        a.zyy(path, value);
    }

    private void SaveXmp(CacheObject a, ResultValue[] b)
    {
        // Never reads b, so any argument array is accepted, even an empty one.
        a.akud();
    }
}
