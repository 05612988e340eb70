/*
 * Answers script requests against an ElementContainer by name. Registration declares two methods
 * and nine properties, and only one of the properties is read-write. GetElementProperty branches
 * first on the name's length and then, in some branches, on a single character before it compares
 * the full string, so each name needs only a few string comparisons. Matched names either return
 * undefined, read the container's name, count, parent, root or kind, set its name, or find or
 * create proxy objects from the first argument. A name that matches nothing, null included, raises
 * a ProxyException.
 */
using System;
namespace DraneZo.LowLevel
{
    internal sealed partial class ElementPropertyMap : BaseColorMap
    {
        static ElementPropertyMap() => elementType = typeof(ElementContainer);
        /// <summary>
        /// The two method keys registered here are the same keys that GetElementProperty handles in
        /// its length-11 and length-12 branches.
        /// </summary>
        public override void RegisterElementProperties() { RegisterMethod(StringTable.Get(620727679)); RegisterMethod(StringTable.Get(620727617)); RegisterProperty(StringTable.Get(619540195), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(620727636), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(620727587), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(619638733), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(619631852), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(620727604), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(619590310), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(620727552), BindingKind.ReadOnly); RegisterProperty(StringTable.Get(618869828), BindingKind.ReadOnly); }
        public override global::System.Type ElementHostType() => elementType;
        protected override Attribute GetElementProperty(string name, Attribute target, Attribute[] args)
        {
            // The cast requires the wrapped object to be an ElementContainer; any other type
            // throws InvalidCastException before the name is even examined.
            ElementContainer container = (ElementContainer)target.GetTarget();
            if (name != null)
            {
                // A name whose length has no case skips every comparison and goes straight to the
                // exception at the end.
                switch (name.Length)
                {
                    case 12:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    // This name and the other names that return UndefinedResult
                                    // are accepted but read or change nothing on the container.
                                    if (StringTable.Get(620727572) == name)
                                        return UndefinedResult();
                                    break;
                                }
                            case 'r':
                                {
                                    if (StringTable.Get(620727617) == name)
                                    {
                                        // Requires at least one argument; the argument is
                                        // converted to a string, and the new proxy target is
                                        // wrapped together with its runtime type.
                                        ObjectProxyTarget proxyTarget = container.CreateProxyTarget(args[0].ToString());
                                        return ObjectResult(proxyTarget, proxyTarget.GetType());
                                    }
                                    break;
                                }
                        }
                        break;

                    case 8:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    if (StringTable.Get(620727002) == name)
                                        return StringResult(container.GetName());
                                    if (StringTable.Get(620726953) == name)
                                        return target;
                                    break;
                                }
                            case 's':
                                {
                                    if (StringTable.Get(620726968) == name)
                                    {
                                        // Only the setter branch changes the container; it reports
                                        // undefined rather than the new name.
                                        container.SetName(args[0].ToString());
                                        return UndefinedResult();
                                    }
                                    break;
                                }
                        }
                        break;

                    case 9:
                        // Names of length nine are told apart by their fifth character, at index
                        // 4, instead of by the first.
                        switch (name[4])
                        {
                            case 'i':
                                {
                                    if (StringTable.Get(620726967) == name)
                                        return NumberResult(container.GetCount());
                                    break;
                                }
                            case 'n':
                                {
                                    if (StringTable.Get(620726919) == name)
                                        return ObjectResult(container.GetParent(), container.GetParent().GetType());
                                    break;
                                }
                        }
                        break;

                    case 11:
                        if (StringTable.Get(620727679) == name)
                        {
                            ProxyObject proxy = container.FindProxy(args[0].ToString());
                            // FindProxy can come back empty, and that case yields undefined
                            // instead of an object result.
                            if (proxy == null)
                                return UndefinedResult();
                            return ObjectResult(proxy, proxy.GetType());
                        }
                        break;

                    case 7:
                        if (StringTable.Get(620727015) == name)
                            return UndefinedResult();
                        break;

                    case 14:
                        if (StringTable.Get(620727029) == name)
                            return UndefinedResult();
                        break;

                    case 10:
                        if (StringTable.Get(620726935) == name)
                            return ObjectResult(container.GetRoot(), container.GetRoot().GetType());
                        break;

                    case 17:
                        if (StringTable.Get(620726904) == name)
                            return StringResult(container.GetKind());
                        break;
                }
            }

            // Reached for a null name, for a length with no case, or for a same-length name that
            // differs from every key in its branch.
            throw new ProxyException(StringTable.Get(620724531));
        }
        protected override global::System.Type ElementFieldType() => ObjectBinding.objectType;
    }
}
