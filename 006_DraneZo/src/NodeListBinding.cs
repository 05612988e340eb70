/*
 * Lets scripts call into qwv lists. RegisterMembers declares thirteen methods and one read-only
 * property, and __n537e8eda76dcac68c6d434ab maps each called name to a list operation. Two
 * operations pass args[0] to the list after unwrapping it and casting it to hun. Seven names are
 * accepted but do nothing except return fayb. Unknown names throw ccw.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class NodeListBinding : pis
{
    static NodeListBinding()
    {
        bindingType = typeof(qwv);
    }

    public override void RegisterMembers()
    {
        this.ecpm(StringTable.aavq(244290108));
        this.ecpm(StringTable.aavq(244290254));
        this.ecpm(StringTable.aavq(244290269));
        this.ecpm(StringTable.aavq(243313838));
        this.ecpm(StringTable.aavq(243311061));
        this.ecpm(StringTable.aavq(244290275));
        this.ecpm(StringTable.aavq(244290289));
        this.ecpm(StringTable.aavq(244290177));
        this.ecpm(StringTable.aavq(244290192));
        this.ecpm(StringTable.aavq(244290211));
        this.ecpm(StringTable.aavq(243311259));
        this.ecpm(StringTable.aavq(243314023));
        this.ecpm(StringTable.aavq(243313928));
        this.ecpn(StringTable.aavq(244020295), ComponentKind.Read);
    }

    protected override ActionResult __n537e8eda76dcac68c6d434ab(string name, ActionResult target, ActionResult[] args)
    {
        qwv list = (qwv)target.__n6df555fa5e3485250b7e5c0d();
        if (name == StringTable.aavq(244290108) || name == StringTable.aavq(243311061))
        {
            // When ekzg() is false the list is not consulted and fayb is returned, so args[0] is
            // never read or cast.
            if (!list.ekzg())
            {
                return fayb();
            }
            // The argument is unwrapped through __nff90feaf9d839c48fd2dca84 and cast to hun, so an
            // argument of another type throws InvalidCastException.
            return fayi(list.ekzl((hun)args[0].__nff90feaf9d839c48fd2dca84()));
        }
        // ekza takes no argument and is called whatever ekzg() returns.
        if (name == StringTable.aavq(244290254) || name == StringTable.aavq(244290289))
        {
            return fayi(list.ekza());
        }
        if (name == StringTable.aavq(244290269) || name == StringTable.aavq(244290177))
        {
            if (!list.ekzg())
            {
                return fayb();
            }
            return fayi(list.ekzm((hun)args[0].__nff90feaf9d839c48fd2dca84()));
        }
        if (name == StringTable.aavq(244290275)
            || name == StringTable.aavq(243313838)
            || name == StringTable.aavq(244290192)
            || name == StringTable.aavq(244290211)
            || name == StringTable.aavq(243311259)
            || name == StringTable.aavq(243314023)
            || name == StringTable.aavq(243313928))
        {
            // These registered names only return fayb and leave the list untouched.
            return fayb();
        }
        if (name == StringTable.aavq(244290378))
        {
            // Returns ekzg() wrapped by fayj.
            return fayj(list.ekzg());
        }
        // Any other name throws ccw instead of deferring to a base implementation.
        throw new ccw(StringTable.aavq(244289719));
    }

    public override Type ReflectedType()
    {
        return bindingType;
    }
}
