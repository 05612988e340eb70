/*
 * Exposes a TurbulenceElement with six numeric entries and six read-only properties. The entries
 * form two groups of three, each valued 0.0, 1.0 and 2.0 under distinct name keys. Every property,
 * including the seed and the octave count, is read as a DomNode and wrapped through
 * NodeFactory.eizw with the ashb() context and then eizu. A null property is returned as null
 * without being wrapped.
 */
using System;

internal sealed class TurbulenceBinding : BindingBase<TurbulenceElement>
{
    public TurbulenceBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666239754);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666240604);
    }

    protected override void RegisterMembers(BindingRegistry<TurbulenceElement>.Registrar registrar)
    {
        // Values restart at 0.0 in the second group, so two entries share each value and only
        // their name keys tell them apart. A value alone does not identify one entry.
        registrar.dvhd(StringTable.xmu(1666239789), bzjo(0.0));
        registrar.dvhd(StringTable.xmu(1666237131), bzjo(1.0));
        registrar.dvhd(StringTable.xmu(1666237172), bzjo(2.0));
        registrar.dvhd(StringTable.xmu(1666237087), bzjo(0.0));
        registrar.dvhd(StringTable.xmu(1666237106), bzjo(1.0));
        registrar.dvhd(StringTable.xmu(1666237014), bzjo(2.0));
        registrar.dvhb(StringTable.xmu(1666237032), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetBaseFrequencyX), null);
        registrar.dvhb(StringTable.xmu(1666236931), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetBaseFrequencyY), null);
        registrar.dvhb(StringTable.xmu(1666236958), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetNumOctaves), null);
        registrar.dvhb(StringTable.xmu(1666236973), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetSeed), null);
        registrar.dvhb(StringTable.xmu(1666236978), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetStitchTiles), null);
        // This property reuses the type name key registered by the Range and style sheet bindings,
        // but here it is read-only and returns a node.
        registrar.dvhb(StringTable.xmu(1666505687), ValueKind.ReadOnly, new Func<TurbulenceElement, ResultValue>(GetTurbulenceType), null);
    }

    private ResultValue GetBaseFrequencyX(TurbulenceElement element)
    {
        DomNode node = element.BaseFrequencyX;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetBaseFrequencyY(TurbulenceElement element)
    {
        DomNode node = element.BaseFrequencyY;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetNumOctaves(TurbulenceElement element)
    {
        DomNode node = element.NumOctaves;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetSeed(TurbulenceElement element)
    {
        DomNode node = element.Seed;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetStitchTiles(TurbulenceElement element)
    {
        DomNode node = element.StitchTiles;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    private ResultValue GetTurbulenceType(TurbulenceElement element)
    {
        // Type is read as a DomNode rather than a string, unlike the string type properties of the
        // Range and style sheet bindings.
        DomNode node = element.Type;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }
}
