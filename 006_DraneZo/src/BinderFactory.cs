/// <summary>
/// Searches chains of DataValueBase nodes linked by Parent, and builds such nodes with Parent set.
/// FindMatch and FindMatchAcross climb from start until a node holds the key, and return true with
/// that node in match. FindMatch tests with ContainsKey, and FindMatchAcross tests with TryResolve
/// using the exact flag, which also yields value. If the chain runs out, match ends null. A start
/// without a parent is tested alone and stays in match even on failure, and FindMatchAcross casts
/// it to ObservedItemSet, the type CreateAaogNode builds with no parent. The other factories attach
/// the given parent or result.Source, and CloneLvl builds a Scope3 from scope.
/// </summary>
internal static class BinderFactory
{
    internal static bool FindMatch(DataValueBase start, DataValueBase.KeyEntry key, out DataValueBase match)
    {
        match = start;
        if ((ScriptValue2)start.Parent == (ScriptValue2)null)
        {
            return start.ContainsKey(key);
        }

        while (match is not null)
        {
            if (match.ContainsKey(key))
            {
                return true;
            }

            match = match.Parent;
        }

        return false;
    }

    internal static bool FindMatchAcross(DataValueBase start, DataValueBase.KeyEntry key, bool exact, out DataValueBase match, out ScriptValue2 value)
    {
        match = start;
        value = null;
        if ((ScriptValue2)start.Parent == (ScriptValue2)null)
        {
            return ((ObservedItemSet)(object)start).TryResolve(key, exact, out _, out value);
        }

        while (match is not null)
        {
            if (match.TryResolve(key, exact, out _, out value))
            {
                return true;
            }

            match = match.Parent;
        }

        return false;
    }

    internal static KeyedRegistry2 CreateXfrNode(Context6 context, DataValueBase parent, bool flag)
    {
        return new KeyedRegistry2(context, flag)
        {
            Parent = parent
        };
    }

    internal static PatternBinder CreateNcNode(Context6 context, BindingResult2 result, ScriptValue2 value)
    {
        return new PatternBinder(context, result, value)
        {
            Parent = result.Source
        };
    }

    internal static ObservedItemSet CreateAaogNode(Context6 context, ArrayObject array, ScriptValue2 value)
    {
        return new ObservedItemSet(context, array)
        {
            Parent = null
        };
    }

    internal static SymbolFilter CreateDjqNode(Context6 context, ArrayObject array, DataValueBase parent, bool first, bool second)
    {
        return new SymbolFilter(context, array, first, second)
        {
            Parent = parent
        };
    }

    internal static Scope3 CloneLvl(Context6 context, Scope3 scope)
    {
        return new Scope3(scope);
    }

    internal static BindingRegistry CreateFixNode(Context6 context, DataValueBase parent)
    {
        return new BindingRegistry(context)
        {
            Parent = parent
        };
    }
}
