/// <summary>
/// A key built from a factory, a name, a version and an optional integer. Equals compares all four
/// through TypeHelper.AreEqual. GetHashCode, GetArguments and GetDisplayName use the same four
/// values in the same order, with the option always taken through ValueOrNull, so equal keys hash
/// alike.
/// </summary>
internal sealed class CacheKey:QueryFactory{public readonly QueryFactory factory;public readonly string name;public readonly int version;
public readonly OptionalValue<int> option;
public CacheKey(QueryFactory factory,string name,int version,OptionalValue<int> option):base(2){this.factory=factory;this.name=name;
this.version=version;this.option=option;
}
public override DynamicArray<object> GetArguments(){return new DynamicArray<object>(new object[]{factory,name,version,option.ValueOrNull()});}
public override string GetTypeName(){return StringDecoder2.DecodeString(1579380967);}
public override int GetHashCode(){return Signature2.ComputeHash(2,new object[]{factory,name,version,option.ValueOrNull()});}
public override bool Equals(object obj){if(this==obj){return true;}CacheKey other=obj as CacheKey;if(other==null){return false;}if(!TypeHelper.AreEqual<object>(factory,other.factory)){return false;}if(!TypeHelper.AreEqual<object>(name,other.name)){return false;}if(!TypeHelper.AreEqual<object>(version,other.version)){return false;}if(!TypeHelper.AreEqual<object>(option.ValueOrNull(),other.option.ValueOrNull())){return false;}return true;}
public override string GetDisplayName(){return Signature2.FormatCall(StringDecoder2.DecodeString(1579380967),new object[]{factory,name,version,option.ValueOrNull()});}
}
