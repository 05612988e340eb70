/*
 * Publishes FileAsset objects to the script engine as a table with two read-only properties and
 * one callable method, each registered under a name from ResourceStrings. The getters pass the
 * asset's Size and Type to elfy. The method converts three script arguments, calls chbk on the
 * asset, and wraps any FormInfo it gets back through CollectionWrapperFactory. CreateDefault
 * builds a new FileAsset and wraps it the same way.
 */
using System;

internal sealed class AssetTypeMapping : StylePropertyGroupBase<FileAsset> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TableName() {
        return ResourceStrings.yfi(990599257);
    }
    protected override void DefineColumns(PropertyCollectionBase<FileAsset>.PropertyRegistrar registrar) {
        // A null setter is passed together with ValueKind.ReadOnly, so the registrar gets no write
        // path for this name.
        registrar.elgc(ResourceStrings.yfi(990431720), ValueKind.ReadOnly, new PropertyGetter<FileAsset, CssValue>(GetSize), (PropertySetter<FileAsset, CssValue>)null);
        registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadOnly, new PropertyGetter<FileAsset, CssValue>(GetAssetType), (PropertySetter<FileAsset, CssValue>)null);
        registrar.elgb(ResourceStrings.yfi(990599244), new MethodDelegate<FileAsset, CssValue[], CssValue>(FindForm));
    }
    private CssValue GetSize(FileAsset asset) {
        return elfy((object)asset.Size);
    }
    private CssValue GetAssetType(FileAsset asset) {
        return elfy(asset.Type);
    }
    protected override CssValue CreateDefault(CssValue[] arguments) {
        FormInfo form = new FileAsset();
        return CollectionWrapperFactory.eyxp(form, eeiq()).eyxn();
    }
    private CssValue FindForm(FileAsset asset, CssValue[] arguments) {
        // Convert.ChangeType accepts any script value convertible to ulong, so 3.0 becomes 3, but
        // a negative number throws OverflowException. Fewer than three arguments throw
        // IndexOutOfRangeException.
        ulong firstId = (ulong)System.Convert.ChangeType(arguments[0].aalw(), typeof(ulong));
        ulong secondId = (ulong)System.Convert.ChangeType(arguments[1].aalw(), typeof(ulong));
        string name = (string)arguments[2].aalw();
        // The as cast turns any result that is not a FormInfo into null as well.
        FormInfo form = (object)asset.chbk(firstId, secondId, name) as FormInfo;
        if (form == null) {
            // Null goes back to the script when chbk finds no form.
            return null;
        }
        return CollectionWrapperFactory.eyxp(form, eeiq()).eyxn();
    }
}
