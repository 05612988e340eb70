/*
 * Exposes RemoteObject members by name. Configure registers five names with efja and one read-only
 * field. InvokeMember unwraps the target into a RemoteObject and compares the requested name
 * against the same looked-up strings. It then unpacks the arguments and calls the matching
 * RemoteObject method.
 */
using System;

internal sealed class RemoteObjectProxy : ProxyBase
{
    private static readonly System.Type targetType;

    static RemoteObjectProxy()
    {
        targetType = typeof(RemoteObject);
    }

    public override void Configure()
    {
        efja(urk.feam(2090343826));
        efja(urk.feam(2089614364));
        efja(urk.feam(2090635121));
        efja(urk.feam(2090341550));
        efja(urk.feam(2090347309));
        efjb(urk.feam(2090625614), FieldKind.ReadOnly);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    protected override IObjectValue InvokeMember(string name, IObjectValue target, IObjectValue[] arguments)
    {
        // The cast throws InvalidCastException if the wrapped object is not a RemoteObject.
        RemoteObject remote = (RemoteObject)target.__n1fd934501c3c4ed5cea01cb7();
        if (name == urk.feam(2090343826))
        {
            // Arguments are indexed without length checks, so callers must pass as many as each
            // branch reads.
            remote.clsu((ProxyTarget)arguments[0].__n6aab4b33c4b54366bd85a358());
        }
        else if (name == urk.feam(2089614364))
        {
            remote.clsv((ProxyTarget)arguments[0].__n6aab4b33c4b54366bd85a358(), (ProxyTarget)arguments[1].__n6aab4b33c4b54366bd85a358());
        }
        else if (name == urk.feam(2090635121))
        {
            // A null result maps to gijt's value. Otherwise the result is wrapped with its runtime
            // type rather than ProxyTarget.
            ProxyTarget byIndex = remote.clsw(arguments[0].__nd017670c9783be5141783223());
            if (byIndex == null)
            {
                return gijt();
            }

            return gijx(byIndex, byIndex.GetType());
        }
        else if (name == urk.feam(2090341550))
        {
            ProxyTarget byName = remote.clsx(arguments[0].ToString());
            if (byName == null)
            {
                return gijt();
            }

            return gijx(byName, byName.GetType());
        }
        else if (name == urk.feam(2090347309))
        {
            remote.clsz((ProxyTarget)arguments[0].__n6aab4b33c4b54366bd85a358());
        }
        else if (name == urk.feam(2089912246))
        {
            return gika(remote.clst());
        }
        else
        {
            // Names are compared with ordinal string equality, and any name that matches no branch
            // ends here.
            throw new UnknownMemberException(urk.feam(2089633675));
        }

        // Branches that return nothing of their own fall through to here.
        return gijt();
    }
}
