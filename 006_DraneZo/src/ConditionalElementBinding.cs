/*
 * Exposes four read-only properties of a ConditionalElement: target element, required features,
 * required extensions and system language. Each is read as a DomNode, passed to NodeFactory.eizw
 * with the context from ashb(), and then turned into a ResultValue by eizu. None gets a setter;
 * each is registered with ValueKind.ReadOnly and null. The namespace key is the same one the
 * specular lighting, style sheet and turbulence bindings return.
 */
using System;

internal sealed class ConditionalElementBinding : BindingBase<ConditionalElement>
{
    public ConditionalElementBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666241127);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666240604);
    }

    protected override void RegisterMembers(BindingRegistry<ConditionalElement>.Registrar registrar)
    {
        registrar.dvhb(StringTable.xmu(1666240619), ValueKind.ReadOnly, new Func<ConditionalElement, ResultValue>(GetTargetElement), null);
        registrar.dvhb(StringTable.xmu(1666240519), ValueKind.ReadOnly, new Func<ConditionalElement, ResultValue>(GetRequiredFeatures), null);
        registrar.dvhb(StringTable.xmu(1666240528), ValueKind.ReadOnly, new Func<ConditionalElement, ResultValue>(GetRequiredExtensions), null);
        registrar.dvhb(StringTable.xmu(1666240567), ValueKind.ReadOnly, new Func<ConditionalElement, ResultValue>(GetSystemLanguage), null);
    }

    private ResultValue GetTargetElement(ConditionalElement element)
    {
        DomNode node = element.TargetElement;
        // A null property stays null here, so NodeFactory.eizw is called only with an actual node.
        // The other three getters follow the same rule.
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetRequiredFeatures(ConditionalElement element)
    {
        DomNode node = element.RequiredFeatures;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetRequiredExtensions(ConditionalElement element)
    {
        DomNode node = element.RequiredExtensions;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetSystemLanguage(ConditionalElement element)
    {
        DomNode node = element.SystemLanguage;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }
}
