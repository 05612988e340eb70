/*
 * Binds System.Object for scripts with one read-only property. The dispatcher casts the target to
 * fel and, for a single table name, returns __nb84bce7996ba12c5ed515411() through fayg. Every
 * other name throws ccw.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ObjectBinding : pis
{
    static ObjectBinding()
    {
        objectType = typeof(object);
    }

    public override void RegisterMembers()
    {
        this.ecpn(StringTable.aavq(243476210), ComponentKind.Read);
    }

    protected override ActionResult __n537e8eda76dcac68c6d434ab(string name, ActionResult target, ActionResult[] args)
    {
        fel value = (fel)target.__n6df555fa5e3485250b7e5c0d();
        if (name == StringTable.aavq(244292699))
        {
            return fayg(value.__nb84bce7996ba12c5ed515411());
        }
        throw new ccw(StringTable.aavq(244289719));
    }

    public override Type ReflectedType()
    {
        return objectType;
    }
}
