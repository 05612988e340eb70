/*
 * Gives the vwp type a table name and a key name for the script engine. DefineFields registers
 * nothing, so the type has names but no properties or methods.
 */
using Microsoft.Win32;
using System.Windows.Forms;

internal sealed class BlankMapping : StylePropertyGroupBase<vwp> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TableName() {
        return ResourceStrings.yfi(990681334);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string KeyName() {
        return ResourceStrings.yfi(990674972);
    }
    protected override void DefineFields(PropertyCollectionBase<vwp>.PropertyRegistrar registrar) {
    }
}
