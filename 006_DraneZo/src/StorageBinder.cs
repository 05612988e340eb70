/// <summary>
/// Binds StorageMap only through callables. Each one reads its string arguments from args with abcg
/// and forwards them to one StorageMap method. Where that method returns a value, the callable
/// wraps it with fazb.
/// </summary>
internal sealed class StorageBinder : BindingBase<StorageMap>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74645231); }

    protected override void RegisterProperties(BindingContext<StorageMap>.PropertyBuilder desc)
    {
        // The direct (string) cast throws InvalidCastException for a non-string argument, while
        // null passes through as null.
        desc.fazg(StringTable.xmn(-74645189), (element, args) => { string key = (string)args[0].abcg(); string value = (string)args[1].abcg(); element.ciml(key, value); } );
        desc.fazg(StringTable.xmn(-74645196), (element, args) => { string key = (string)args[0].abcg(); element.aiim(key); } );
        desc.fazg(StringTable.xmn(-74951837), (element, args) => { string key = (string)args[0].abcg(); string result = element.zuj(key); return fazb(result); });
        desc.fazg(StringTable.xmn(-74645215), (element, args) => { string key = (string)args[0].abcg(); System.Collections.Generic.List<string> result = element.cimm(key); return fazb(result); });
        desc.fazg(StringTable.xmn(-74645166), (element, args) => { string key = (string)args[0].abcg(); bool result = element.cimn(key); return fazb(result); } );
        desc.fazg(StringTable.xmn(-74645176), (element, args) => { string key = (string)args[0].abcg(); string value = (string)args[1].abcg(); element.acwi(key, value); } );
        // The last callable takes no arguments and only calls cahg.
        desc.fazg(StringTable.xmn(-74645178), (element, args) => { element.cahg(); });
    }
}
