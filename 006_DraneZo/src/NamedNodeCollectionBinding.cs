/*
 * Gives scripts a length, an index lookup and a name lookup over a node collection. Both lookups
 * return null when the collection gives null; otherwise they wrap the found item through
 * CollectionWrapperFactory. InitializeBinding runs the base setup first, then passes an object
 * built from eeiq() to fbwh on the script value.
 */
using System;

internal sealed class NamedNodeCollectionBinding : StylePropertyGroupBase<NamedNodeCollection>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return ResourceStrings.yfi(990678606);
    }

    protected override void DefineAttributes(PropertyCollectionBase<NamedNodeCollection>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990444809), ValueKind.ReadOnly, new PropertyGetter<NamedNodeCollection, CssValue>(GetLength), null);
        registrar.elgb(ResourceStrings.yfi(990479787), new MethodDelegate<NamedNodeCollection, CssValue[], CssValue>(Item));
        registrar.elgb(ResourceStrings.yfi(990689565), new MethodDelegate<NamedNodeCollection, CssValue[], CssValue>(NamedItem));
    }

    private CssValue GetLength(NamedNodeCollection collection)
    {
        object length = collection.abyv();
        CssValue result = elfy(length);
        return result;
    }

    private CssValue NamedItem(NamedNodeCollection collection, CssValue[] arguments)
    {
        // The first argument is cast directly to string, so a number throws InvalidCastException,
        // unlike Item's converted index. A missing argument throws IndexOutOfRangeException.
        string name_ = (string)arguments[0].aalw();
        FormInfo item = collection.afga(name_);
        if (item == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(item, eeiq()).eyxn();
    }

    private CssValue Item(NamedNodeCollection collection, CssValue[] arguments)
    {
        // Convert.ChangeType rounds fractional numbers half to even, so 2.5 selects index 2 and
        // 3.5 selects index 4. A null argument throws InvalidCastException.
        int index_ = (int)Convert.ChangeType(arguments[0].aalw(), typeof(int));
        FormInfo item = collection[index_];
        if (item == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(item, eeiq()).eyxn();
    }

    protected override void InitializeBinding(CssValue value)
    {
        base.InitializeBinding(value);
        value.fbwh(eeiq().ahdn<hrf>().cgfj<NamedNodeCollection, ScriptObject>());
    }
}
