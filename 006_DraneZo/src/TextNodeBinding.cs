/*
 * Exposes an ola target through four read-only properties wrapped with fazb, plus two methods. One
 * method converts its first argument to an int and passes it to dsjk; the other passes a string to
 * dsjl. Both return null when the lookup yields null, and otherwise wrap the node through
 * ValueConverter.cill with bybm() and cilj().
 */
using System;
using System.ComponentModel;
using DraneZo;

internal sealed class TextNodeBinding : BindingBase<ola>
{
    public override string AttributeName() => StringTable.xmn(-74859588);
    public override string AttributeNamespace() => StringTable.xmn(-74621233);

    protected override void BindProperties(BindingContext<ola>.PropertyBuilder builder)
    {
        // These properties go through fazb directly, with no null check, unlike the method results
        // below.
        builder.fazh(StringTable.xmn(-74641710), ValueKind.ReadOnly, new Func<ola, BindingValue>(GetIsElementContentWhitespace), null);
        builder.fazh(StringTable.xmn(-74641677), ValueKind.ReadOnly, new Func<ola, BindingValue>(GetWholeText), null);
        builder.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, new Func<ola, BindingValue>(GetNodeName), null);
        builder.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, new Func<ola, BindingValue>(GetNodeType), null);
        builder.fazg(StringTable.xmn(-74641693), new Func<ola, BindingValue[], BindingValue>(GetItem));
        // This method is bound as an inline delegate; the array must hold at least one value, and
        // it must be a string or null.
        builder.fazg(StringTable.xmn(-74641901), delegate (ola target, BindingValue[] args)
         {
             var elementId = (string)args[0].abcg();
             var node = target.dsjl(elementId);
             if (node == null)
             {
                 return null;
             }
             return ValueConverter.cill(node, bybm()).cilj();
         });
    }

    private BindingValue GetIsElementContentWhitespace(ola target) => fazb(target.IsElementContentWhitespace);
    private BindingValue GetWholeText(ola target) => fazb(target.WholeText);
    private BindingValue GetNodeName(ola target) => fazb(target.NodeName);
    private BindingValue GetNodeType(ola target) => fazb(target.NodeType);

    private BindingValue GetItem(ola target, BindingValue[] args)
    {
        // Convert.ChangeType uses the current culture and rounds to the nearest even number, so
        // 2.5 becomes 2 and 3.5 becomes 4, while the text "3" parses to 3.
        var index = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
        var node = target.dsjk(index);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetElementById(ola target, BindingValue[] args)
    {
        var elementId = (string)args[0].abcg();
        var node = target.dsjl(elementId);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
}
