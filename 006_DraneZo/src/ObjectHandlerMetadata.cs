/*
 * Binds ServiceItem methods by name. DefineMethods registers five method names with acjd and one
 * Read-only name with acje, and InvokeMethod casts the target to ServiceItem and dispatches on the
 * name. Calls that change the item return cqvj(). Lookups return the found ComponentItem through
 * cqvn, or cqvj() when nothing is found. An unmatched name throws BindingException and never
 * reaches a base implementation.
 */
using System;

internal sealed partial class ObjectHandlerMetadata : MethodBinderBase
{
    static ObjectHandlerMetadata()
    {
        elementType = typeof(ServiceItem);
    }

    public override void DefineMethods()
    {
        acjd(StringTable.ypf(1422260620));
        acjd(StringTable.ypf(1422489074));
        acjd(StringTable.ypf(1422300644));
        acjd(StringTable.ypf(1422232331));
        acjd(StringTable.ypf(1422231759));
        acje(StringTable.ypf(1422288181), MappingKind.Read);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return elementType;
    }

    protected override ResultValue InvokeMethod(string name, ResultValue target,
        ResultValue[] arguments)
    {
        ServiceItem item = (ServiceItem)target.adds();
        if (name == StringTable.ypf(1422260620))
        {
            // arzp() must yield a ComponentItem, or the cast throws InvalidCastException. The same
            // holds for each argument cast below.
            item.dzgv((ComponentItem)arguments[0].arzp());
            return cqvj();
        }

        if (name == StringTable.ypf(1422489074))
        {
            item.dzgw((ComponentItem)arguments[0].arzp(), (ComponentItem)arguments[1].arzp());
            return cqvj();
        }

        if (name == StringTable.ypf(1422300644))
        {
            // This lookup uses the first argument's bkuu() value, while the next one uses its
            // text.
            ComponentItem component = item.dzgx(arguments[0].bkuu());
            if (component == null)
            {
                return cqvj();
            }

            // The component's runtime type is passed with it, not ComponentItem.
            return cqvn(component, component.GetType());
        }

        if (name == StringTable.ypf(1422232331))
        {
            ComponentItem namedComponent = item.dzgy(arguments[0].ToString());
            if (namedComponent == null)
            {
                return cqvj();
            }

            return cqvn(namedComponent, namedComponent.GetType());
        }

        if (name == StringTable.ypf(1422231759))
        {
            item.dzha((ComponentItem)arguments[0].arzp());
            return cqvj();
        }

        if (name == StringTable.ypf(1422530275))
        {
            return cqvq(item.dzgu());
        }

        throw new BindingException(StringTable.ypf(1422489819));
    }
}
