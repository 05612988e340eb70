/*
 * Exposes a style rule as two read-only properties: its selector text as a plain value, and its
 * Style object wrapped as a node.
 */
using System;
using System.IO;
using System.Text;

internal sealed class StyleRuleBinding : BindingBase<StyleRule>
{
    public StyleRuleBinding(BindingContext b) : base(b) { }
    #region Properties implementation
    public override string DisplayName { get { return StringTable.GetString(1666647847); } }

    public override string Category { get { return StringTable.GetString(1666646352); } }

    protected override void Register(BindingRegistry<StyleRule>.Registrar i)
    {
        i.AddProperty(StringTable.GetString(1666647787), ValueKind.ReadOnly, t => CreateValue(t.SelectorText), (Action<StyleRule, ResultValue>)null);
        i.AddProperty(StringTable.GetString(1666505328), ValueKind.ReadOnly, c => 
        {
            // The cast goes through object and uses as, so a Style that is not a DomNode gives
            // null rather than throwing.
            var style = (object)c.Style as DomNode;
            return style != null ? NodeFactory.Create(style, GetContext()).ToResult() : null;
        }, (Action<StyleRule, ResultValue>)null);
    }

    #endregion
}
