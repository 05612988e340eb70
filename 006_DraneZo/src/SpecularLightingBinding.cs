/*
 * Exposes six read-only properties of a SpecularLightingElement: the input, surface scale,
 * specular constant, specular exponent and the kernel unit lengths in x and y. Every value is a
 * DomNode wrapped through NodeFactory.eizw with the ashb() context and then eizu, so even the
 * numeric-sounding ones come back as wrapped nodes rather than plain numbers. The namespace key
 * matches the style sheet, turbulence and conditional element bindings.
 */
using System;

internal sealed class SpecularLightingBinding : BindingBase<SpecularLightingElement>
{
    public SpecularLightingBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666239942);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666240604);
    }

    protected override void RegisterMembers(BindingRegistry<SpecularLightingElement>.Registrar registrar)
    {
        // All six registrations pass ValueKind.ReadOnly with a null setter, so none of these
        // properties can be assigned through this binding.
        registrar.dvhb(StringTable.xmu(1666239113), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetIn1), null);
        registrar.dvhb(StringTable.xmu(1666240230), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetSurfaceScale), null);
        registrar.dvhb(StringTable.xmu(1666239971), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetSpecularConstant), null);
        registrar.dvhb(StringTable.xmu(1666239996), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetSpecularExponent), null);
        registrar.dvhb(StringTable.xmu(1666238844), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetKernelUnitLengthX), null);
        registrar.dvhb(StringTable.xmu(1666238740), ValueKind.ReadOnly, new Func<SpecularLightingElement, ResultValue>(GetKernelUnitLengthY), null);
    }

    private ResultValue GetIn1(SpecularLightingElement element)
    {
        DomNode node = element.In1;
        // A null property returns null without reaching NodeFactory.eizw, and the five other
        // getters repeat this check.
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetSurfaceScale(SpecularLightingElement element)
    {
        DomNode node = element.SurfaceScale;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetSpecularConstant(SpecularLightingElement element)
    {
        DomNode node = element.SpecularConstant;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetSpecularExponent(SpecularLightingElement element)
    {
        DomNode node = element.SpecularExponent;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetKernelUnitLengthX(SpecularLightingElement element)
    {
        // The x and y kernel lengths come from separate properties and are wrapped independently,
        // so one can be null while the other is a node.
        DomNode node = element.KernelUnitLengthX;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetKernelUnitLengthY(SpecularLightingElement element)
    {
        DomNode node = element.KernelUnitLengthY;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }
}
