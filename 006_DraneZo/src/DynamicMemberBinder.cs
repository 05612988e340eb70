/*
 * Binds script member calls to ObjectTarget instances. The static constructor stores
 * ObjectTarget's type in TargetType2, which TargetType returns. RegisterMembers passes thirteen
 * names to dqwk and one, with ScriptArgKind.Property, to dqwl. InvokeMember hashes the requested
 * name, confirms it with a string comparison, and then either calls into the target or returns
 * dnam(). Names that match no case throw cpn.
 */
using System;

sealed partial class DynamicMemberBinder : MemberBinderBase
{
    static DynamicMemberBinder()
    {
        // The static constructor runs once, before the type is first used, so TargetType2 is set
        // before TargetType can read it.
        TargetType2 = typeof(ObjectTarget);
    }

    public override void RegisterMembers()
    {
        dqwk(StringTable.zxf(-211580485));
        dqwk(StringTable.zxf(-211580503));
        dqwk(StringTable.zxf(-211580454));
        dqwk(StringTable.zxf(-210964297));
        dqwk(StringTable.zxf(-210961032));
        dqwk(StringTable.zxf(-211580476));
        dqwk(StringTable.zxf(-211580426));
        dqwk(StringTable.zxf(-211580442));
        dqwk(StringTable.zxf(-211580393));
        dqwk(StringTable.zxf(-211580412));
        dqwk(StringTable.zxf(-210960758));
        dqwk(StringTable.zxf(-210964242));
        dqwk(StringTable.zxf(-210964203));
        dqwl(StringTable.zxf(-211395579), ScriptArgKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return TargetType2;
    }

    protected override ScriptValue InvokeMember(string name, ScriptValue instance, ScriptValue[] args)
    {
        // The cast expects the wrapped instance to be an ObjectTarget; any other object makes it
        // throw.
        ObjectTarget target = (ObjectTarget)instance.__n07518b3c925e47496ecadb1a();
        // The hash only narrows the candidates, so each case also compares the full string. A name
        // that shares a hash but differs in text breaks out and reaches the throw.
        switch (NameHasher.buis(name))
        {
        case 4055537072u:
        case 2170419830u:
            if (name == StringTable.zxf(-211580485) || name == StringTable.zxf(-210961032))
            {
                // args[0] is read only when ffzu() is true; otherwise dnam() is returned without
                // touching the arguments.
                if (!target.ffzu())
                {
                    return dnam();
                }
                return dnat(target.ffzz((egz)args[0].__n691654d723ca0abfeba5c20c()));
            }
            break;
        case 524729855:
        case 3455727717u:
            if (name == StringTable.zxf(-211580503) || name == StringTable.zxf(-211580426))
            {
                return dnat(target.ffzo());
            }
            break;
        case 3438565264u:
        case 4097939182u:
            if (name == StringTable.zxf(-211580454) || name == StringTable.zxf(-211580442))
            {
                if (!target.ffzu())
                {
                    return dnam();
                }
                return dnat(target.fgaa((egz)args[0].__n691654d723ca0abfeba5c20c()));
            }
            break;
        case 1809199511:
        case 3977000791u:
        case 3531163382u:
        case 4010722204u:
        case 4060888886u:
        case 4245442695u:
        case 4228665076u:
            // These seven names return dnam() directly and do nothing with the target.
            if (name == StringTable.zxf(-211580476)
                || name == StringTable.zxf(-210964297)
                || name == StringTable.zxf(-211580393)
                || name == StringTable.zxf(-211580412)
                || name == StringTable.zxf(-210960758)
                || name == StringTable.zxf(-210964242)
                || name == StringTable.zxf(-210964203))
            {
                return dnam();
            }
            break;
        case 2738152591u:
            if (name != StringTable.zxf(-211580371))
            {
                break;
            }
            return dnau(target.ffzu());
        }
        throw new cpn(StringTable.zxf(-211580880));
    }
}
