/*
 * Exposes a StyleSheet to script as two read-only properties and two methods. Both getters as-cast
 * a value to FormInfo and wrap it, yielding null when the cast fails. The methods unpack
 * positional CssValue arguments with aalw and forward them to the sheet.
 */
using System;

internal sealed class StyleSheetBinder : StylePropertyGroupBase<StyleSheet>
{
    public override string BindingName() => 
        ResourceStrings.yfi(990597486);

    public override string BindingKind() => 
        ResourceStrings.yfi(990597423);

    protected override void RegisterBindings(PropertyCollectionBase<StyleSheet>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990597385), ValueKind.ReadOnly, new PropertyGetter<StyleSheet, CssValue>(this.GetOwner), null);
        registrar.elgc(ResourceStrings.yfi(990597465), ValueKind.ReadOnly, new PropertyGetter<StyleSheet, CssValue>(this.GetRules), null);
        // Methods are registered through elgb, and the delete delegate returns nothing.
        registrar.elgb(ResourceStrings.yfi(990597448), new MethodDelegate<StyleSheet, CssValue[], CssValue>(this.InsertRule));
        registrar.elgb(ResourceStrings.yfi(990597561), new PropertySetter<StyleSheet, CssValue[]>(this.DeleteRule));
    }

    private CssValue GetOwner(StyleSheet styleRule)
    {
        FormInfo owner = (object) styleRule.bkjm() as FormInfo;
        if (owner == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(owner, base.eeiq()).eyxn();
    }

    private CssValue GetRules(StyleSheet styleRules)
    {
        FormInfo rules = (object) styleRules.CSSRules as FormInfo;
        if (rules == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(rules, base.eeiq()).eyxn();
    }

    private CssValue InsertRule(StyleSheet style, CssValue[] opnl)
    {
        // At least two arguments are required, or indexing throws. The first must already be a
        // string, because a direct cast throws InvalidCastException otherwise. The second may be
        // any value Convert can turn into a long, so "2" becomes 2.
        string index = (string) opnl[0].aalw();
        long num1 = (long) Convert.ChangeType(opnl[1].aalw(), typeof(long));
        long result = style.bnne(index, num1);
        return base.elfy((object) result);
    }

    private void DeleteRule(StyleSheet style, CssValue[] opnl)
    {
        long num1 = (long) Convert.ChangeType(opnl[0].aalw(), typeof(long));
        style.bnnf(num1);
    }
}
