/*
 * Reads a "clr_tag" member from an object. If that yields null and the object is an interface
 * Type, it resolves a companion type named by the interface's simple name plus "__env_state__" and
 * reads the member from that type instead. ResolveOrEmpty then reads "__discrepant__" from the
 * result.
 */
using System;

internal sealed class TypeResolver3 : MemberAccessor
{
    public TypeResolver3()
    {
        RegisterInstance(this);
    }

    protected static void RegisterInstance(TypeResolver3 a)
    {
    }

    public static bool IsInterfaceType(object a)
    {
        return ((Type)a).IsInterface;
    }

    public static object ResolveTarget(object a)
    {
        object obj = ValueConverter2.GetMember(a, "clr_tag", 830800965, false);
        if (obj == null)
        {
            // The `a is Type` test runs first, so IsInterfaceType's cast only ever sees a Type
            // here.
            if (a is Type && IsInterfaceType(a))
            {
                string s = ReflectionHelper2.GetSimpleTypeName((Type) a);
                Type type = ReflectionHelper2.ResolveType(ValueConverter2.Concat(s, "__env_state__"));
                // When the companion type cannot be resolved, the null from the first lookup is
                // returned.
                if (!ValueConverter2.AreEqual(type, null))
                {
                    return ValueConverter2.GetMember(type, "clr_tag", 830800965, false);
                }
            }
        }

        return obj;
    }

    public static object ResolveOrEmpty(object a)
    {
        object obj = ResolveTarget(a);
        // Returns a new DataBuffer of four empty arrays on each call when either lookup gives
        // null, otherwise the member is read a second time and returned.
        if (obj == null || ValueConverter2.GetMember(obj, "__discrepant__", 9342585, true) == null)
        {
            return new DataBuffer(new int[0], new object[0], new int[0], new double[0]);
        }

        return ValueConverter2.GetMember(obj, "__discrepant__", 9342585, true);
    }
}
