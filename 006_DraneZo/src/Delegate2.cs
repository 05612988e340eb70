/*
 * Represents an inline element built from up to five optional parts: two formula nodes and three
 * value renderers. It writes these parts in a fixed order and derives its text from them. Only the
 * override formula can change after construction, through SetOverrideValue, and it takes priority
 * over the primary formula when text is requested.
 */
using DraneZo.Text;
using DraneZo;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Inline)]
sealed class Delegate2 : RenderProcessorBase
{
    readonly ValueRenderer prefix;
    FormulaNode overrideText;
    readonly FormulaNode primaryText;
    readonly ValueRenderer infix;
    readonly ValueRenderer suffix;
    Delegate2(Exporter exporter, FormulaNode primary, ValueRenderer first, ValueRenderer second, FormulaNode overrideNode, ValueRenderer last) : base(exporter)
    {
        this.primaryText = primary;
        this.prefix = first;
        this.infix = second;
        this.overrideText = overrideNode;
        this.suffix = last;
    }
    internal override string ProviderName
    {
        get
        {
            return StringDecoder2.GetString(1580268599);
        }
    }
    internal static Delegate2 Create(Exporter exporter, FormulaNode primary, ValueRenderer first, ValueRenderer second, FormulaNode overrideNode, ValueRenderer last)
    {
        return new Delegate2(exporter, primary, first, second, overrideNode, last);
    }
    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitElement(this);
    }
    /// <summary>
    /// Writes the parts in the same order as the constructor arguments, skipping any that are null.
    /// When both primary and override are set, both are written, with the override placed between
    /// infix and suffix.
    /// </summary>
    protected override void Propagate(NotifyingTextWriter writer)
    {
        if (this.primaryText != null)
        {
            this.primaryText.Write(writer);
        }

        if (this.prefix != null)
        {
            this.prefix.Write(writer);
        }

        if (this.infix != null)
        {
            this.infix.Write(writer);
        }

        if (this.overrideText != null)
        {
            this.overrideText.Write(writer);
        }

        if (this.suffix != null)
        {
            this.suffix.Write(writer);
        }
    }
    public string GetPrimaryText()
    {
        var element = this;
        return element.primaryText.BuildText();
    }
    public string GetText()
    {
        // An override whose BuildText returns null counts as absent, so the primary text is used
        // instead. With neither part present, the result is null.
        string text = overrideText != null ? overrideText.BuildText() : null;
        if (text != null)
        {
            return text;
        }
        if (primaryText == null)
        {
            return null;
        }
        return primaryText.BuildText();
    }
    public void SetOverrideValue(string value)
    {
        // Replaces any earlier override with a formula created by the exporter's header. The new
        // value affects both GetText and any later output from Propagate.
        this.overrideText = GetExporter().GetHeader().CreateFormula(value);
    }
}
