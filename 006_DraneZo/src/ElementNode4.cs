/*
 * Represents a form field node whose children are checked as they are validated and whose first
 * child supplies its label. Visitors reach it through VisitFormField.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Field)]
internal sealed partial class ElementNode4 : ParentChainChecker
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string Title()
    {
        return StringDecoder2.GetString(1580254299);
    }

    internal static ElementNode4 Create(Exporter fileFormat)
    {
        ElementNode4 result = new ElementNode4(fileFormat);
        return result;
    }

    public override void Accept(NodeVisitor7 v)
    {
        v.VisitFormField(this);
    }

    /// <summary>
    /// A child passes if it is a ComScriptObject, or a HandlerAdapter whose handler is an
    /// ItemWrapper. Anything else throws the exception built from that child.
    /// </summary>
    protected override void Validate(TreeNode18 d)
    {
        if (!(d is ComScriptObject))
        {
            HandlerAdapter adapter;
            if ((adapter = d as HandlerAdapter) == null)
            {
                throw ExportException.FromValue(d);
            }
            if (!(adapter.GetHandler() is ItemWrapper))
            {
                throw ExportException.FromValue(d);
            }
        }
    }

    public string GetFirstLabel()
    {
        // With no children the label is empty. Otherwise the first child must be a HandlerAdapter
        // holding an ItemWrapper, or the casts throw.
        TreeNode18 first = GetChildren().FirstOrDefault();
        if (first == null)
        {
            return string.Empty;
        }
        return ((ItemWrapper)((HandlerAdapter)first).GetHandler()).GetInner().GetText();
    }
}
