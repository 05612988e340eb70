/*
 * A command with fixed id 43 and a string-table name. Each of its two overrides first runs the
 * base version and then passes this instance to a different method of the object returned by
 * __n05bd75725c2793b091aff2e4().
 */
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.LogicalStructure;

internal sealed class ModuleCommandBase : xpn
{
    internal override void __n1bb2387ee450093899fc6e87()
    {
        base.__n1bb2387ee450093899fc6e87();
        __n05bd75725c2793b091aff2e4().__nfc451c541bd4b1b6275a7b23(this);
    }

    internal override void __nc7a14470d3f757bf7aa1ea69()
    {
        base.__nc7a14470d3f757bf7aa1ea69();
        __n05bd75725c2793b091aff2e4().__nf7dc2c807e9c7022bd12a907(this);
    }

    public override string GetName() => StringTable2.GetString2(2122295192);

    public override int GetId() => 43;
}
