/*
 * Configuration element whose constructor creates two empty string properties. LoadXml runs a
 * ProcessorChain over a fixed list of eleven kind names, then runs the base loading.
 */
using System.Drawing;
using System.Xml;

internal sealed class RuleSet : BaseElement2
{
    private readonly string[] names = new string[]
    {
        FillRenderer.GetKind(),
        uro.fjln(),
        ejf.bhxt(),
        fcm.blql(),
        ynh.gfmq(),
        ucd.fgdh(),
        bhg.apit(),
        rdv.ekmf(),
        ecr.bgfr(),
        eoy.bjct(),
        kcl.cmpx(),
    };

    internal RuleSet()
    {
        PropertyFactory.CreateProperty(this, StringTable5.Lookup(-844939683), string.Empty);
        PropertyFactory.CreateProperty(this, StringTable5.Lookup(-844424022), string.Empty);
    }

    internal override void LoadXml(LoadContext parentRenderer, XmlNode itemNode)
    {
        // The chain processes the node before base.LoadXml, so both steps read the same node in
        // this order.
        ProcessorChain chain = new ProcessorChain(names, this);
        chain.fdyw(parentRenderer, itemNode, this);
        base.LoadXml(parentRenderer, itemNode);
    }


    internal override ConfigNode2 CloneTyped()
    {
        // The copy is a new RuleSet with only the two empty constructor properties; loaded values
        // are not carried over.
        return new RuleSet();
    }


    internal static string GetDisplayName()
    {
        return StringTable5.Lookup(-844419422);
    }


    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetDisplayName();
    }
    
    
    internal void PlaceElement(Canvas2 canvas, PointF p, SizeF size)
    {
    }


    internal override string[] GetDependencies()
    {
        // A new two-element array is built on every call.
        return new[] { KeyProvider2.goky(), sss.eycy() };
    }
}
