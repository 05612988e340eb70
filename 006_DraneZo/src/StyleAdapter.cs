/*
 * Wraps an IDocumentObject and answers style queries by reading its context, mode and text,
 * translating them into eik and ipp values or strings. Each enum translation keeps a fixed numeric
 * mapping, and anything unmapped falls back to a set default. Instances can only be made through
 * Create, which returns the wrapper typed as tve.
 */
using System.Runtime.CompilerServices;
/// <summary>
/// Provides access to DOM provider abstraction.
/// </summary>
internal sealed class StyleAdapter : tve
{

    // Fields
    private readonly IDocumentObject node;

    // Methods
    protected StyleAdapter(IDocumentObject source)
    {
        node = source;
    }

    public static tve Create(IDocumentObject source)
    {
        return new StyleAdapter(source);
    }

    public eik FloatMode()
    {
        // Context values 1 to 22 map to the eik value with the same number. Any other value, such
        // as 0 or 23, yields eik 100. For example, context 7 gives eik 7.
        switch (node.GetContext())
        {
            case (ElementKind10)1: return (eik)1;
            case (ElementKind10)2: return (eik)2;
            case (ElementKind10)3: return (eik)3;
            case (ElementKind10)4: return (eik)4;
            case (ElementKind10)5: return (eik)5;
            case (ElementKind10)6: return (eik)6;
            case (ElementKind10)7: return (eik)7;
            case (ElementKind10)8: return (eik)8;
            case (ElementKind10)9: return (eik)9;
            case (ElementKind10)10: return (eik)10;
            case (ElementKind10)11: return (eik)11;
            case (ElementKind10)12: return (eik)12;
            case (ElementKind10)13: return (eik)13;
            case (ElementKind10)14: return (eik)14;
            case (ElementKind10)15: return (eik)15;
            case (ElementKind10)16: return (eik)16;
            case (ElementKind10)17: return (eik)17;
            case (ElementKind10)18: return (eik)18;
            case (ElementKind10)19: return (eik)19;
            case (ElementKind10)20: return (eik)20;
            case (ElementKind10)21: return (eik)21;
            case (ElementKind10)22: return (eik)22;
            default: return (eik)100;
        }
    }

    /// <summary>
    /// Gets a value determining whether node is hidden.
    /// </summary>
    public bool IsDisplayNone()
    {
        return (node.GetMode().cxdz() == hmw.None);
    }

    /// <summary>
    /// Gets name.
    /// </summary>
    public string Name()
    {
        return node.GetText();
    }

    /// <summary>
    /// Gets CSS display type.
    /// </summary>
    public ipp DisplayType()
    {
        // Listed kcu values map to ipp 1 to 24 in the order shown, so Inline is 1 and InlineGrid
        // is 24. Any kcu value not listed yields ipp 0.
        switch (node.GetMode().cxcn())
        {
            case kcu.Inline: return (ipp)1;
            case kcu.Block: return (ipp)2;
            case kcu.ListItem: return (ipp)3;
            case kcu.Compact: return (ipp)4;
            case kcu.InlineBlock: return (ipp)5;
            case kcu.Table: return (ipp)6;
            case kcu.InlineTable: return (ipp)7;
            case kcu.TableRowGroup: return (ipp)8;
            case kcu.TableHeaderGroup: return (ipp)9;
            case kcu.TableFooterGroup: return (ipp)10;
            case kcu.TableRow: return (ipp)11;
            case kcu.TableColumnGroup: return (ipp)12;
            case kcu.TableColumn: return (ipp)13;
            case kcu.TableCell: return (ipp)14;
            case kcu.TableCaption: return (ipp)15;
            case kcu.Box: return (ipp)16;
            case kcu.InlineBox: return (ipp)17;
            case kcu.Flex: return (ipp)18;
            case kcu.WebKitFlex: return (ipp)19;
            case kcu.InlineFlex: return (ipp)20;
            case kcu.WebKitInlineFlex: return (ipp)21;
            case kcu.Contents: return (ipp)22;
            case kcu.Grid: return (ipp)23;
            case kcu.InlineGrid: return (ipp)24;
            default: return (ipp)0;
        }
    }

    public string __na6acca40596a6d59cda07c81()
    {
        // Takes the object returned by the node's own __na6acca40596a6d59cda07c81. If that object
        // is not an IFormControl the result is null; otherwise it is that object's GetText2 text.
        IFormControl control = (node.__na6acca40596a6d59cda07c81() as IFormControl);
        if (control == null)
        {
            return null;
        }

        return control.GetText2();
    }

    public string ResolvedParentName()
    {
        // Only context 22, the same value FloatMode maps to eik 22, produces text. That text comes
        // from GetText2 on the node itself viewed as IFormControl; every other context returns
        // null.
        if (node.GetContext() != (ElementKind10)22)
        {
            return null;
        }

        return ((node as IFormControl).GetText2());
    }

    public string ValueText()
    {
        return ttv.fepb(node.GetMode().cxej());
    }
}
