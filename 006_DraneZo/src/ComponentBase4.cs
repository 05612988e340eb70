/*
 * Tags this component type by reporting ElementKind10.Component as its context.
 */
using System;
using System.ComponentModel;

internal class ComponentBase4 : ComponentBase7, IRingBase, IBindable, IDocumentObject, IDisposable
{
    public override ElementKind10 GetContext()
    {
        return ElementKind10.Component;
    }
}
