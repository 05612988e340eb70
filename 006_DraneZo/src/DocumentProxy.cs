/*
 * Exposes a ColorTransform to scripts: RegisterMembers declares five methods and one read-only
 * property by string-table name, and InvokeMember dispatches a call by comparing the member name
 * with the same table entries. Arguments are unwrapped to Element2, integer or string form before
 * they reach the transform, and object results are wrapped with their runtime type.
 */
using System;
using WrappedType = MethodBindingBase;

internal sealed partial class DocumentProxy : WrappedType
{
    static DocumentProxy()
    {
        wrappedType = typeof(ColorTransform);
    }

    public override void RegisterMembers()
    {
        RegisterMethod(StringTable.GetString(243585490));
        RegisterMethod(StringTable.GetString(244293020));
        RegisterMethod(StringTable.GetString(243301989));
        RegisterMethod(StringTable.GetString(243475376));
        RegisterMethod(StringTable.GetString(243475970));
        RegisterProperty(StringTable.GetString(243306105), ComponentKind.ReadOnly);
    }

    public override Type ProxiedType()
    {
        return wrappedType;
    }

    protected override ActionResult InvokeMember(string member, ActionResult target, ActionResult[] arguments)
    {
        // The target must hold a ColorTransform; the cast throws for any other type.
        var colorSpace = (ColorTransform)target.GetTarget();
        if (member == StringTable.GetString(243585490))
        {
            colorSpace.AddAxis((Element2)arguments[0].GetObject());
        }
        else if (member == StringTable.GetString(244293020))
        {
            colorSpace.SetInputColorSpace((Element2)arguments[0].GetObject(), (Element2)arguments[1].GetObject());
        }
        else if (member == StringTable.GetString(243301989))
        {
            var csOut = colorSpace.EditOutputColorSpace(arguments[0].GetInteger());
            // A null result becomes an empty wrapper rather than a wrapped null.
            return csOut != null ? Wrap(csOut, csOut.GetType()) : WrapEmpty();
        }
        else if (member == StringTable.GetString(243475376))
        {
            var csSep = colorSpace.SetOutputAsSeparationSpace(arguments[0].ToString());
            return csSep != null ? Wrap(csSep, csSep.GetType()) : WrapEmpty();
        }
        else if (member == StringTable.GetString(243475970))
        {
            colorSpace.SetOutputAsProcessColorSpace((Element2)arguments[0].GetObject());
        }
        else if (member == StringTable.GetString(244119533))
        {
            return WrapInteger(colorSpace.GetComponentCount());
        }
        else
        {
            // Unmatched names raise a script exception; this proxy has no base fallback for them.
            throw new ScriptException(StringTable.GetString(244289719));
        }

        // Members without a return value all share this empty result.
        return WrapEmpty();
    }
}
