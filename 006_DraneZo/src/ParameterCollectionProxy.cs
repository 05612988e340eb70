internal sealed partial class ParameterCollectionProxy : CodecDescriptorBase
{
    /// <summary>
    /// The static constructor fixes ParameterType to amz.
    /// </summary>
    static ParameterCollectionProxy() => ParameterType = typeof(amz);

    public override void RegisterMembers()
    {
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
        // Registers a single name as a method, alongside two shared properties.
        acje(StringTable.ypf(1422490482), MappingKind.Method);
    }

    public override System.Type ObjectType() => ParameterType;

    /// <summary>
    /// Once the base work is done, adds each key of the wrapped collection's ajnl() as a property
    /// and then calls ajno(true). It stops early for a value that is not an amz, for a null ajnl(),
    /// or when ajnn() is true.
    /// </summary>
    protected override void acjj(ResultValue value)
    {
        base.acjj(value);
        amz collection = value.adds() as amz;
        if (collection == null || (collection.ajnl() == null || collection.ajnn()))
        {
            return;
        }

        foreach (System.Collections.Generic.KeyValuePair<string, lsi> pair in collection.ajnl()) acje(pair.Key, MappingKind.Property);
        collection.ajno(true);
    }

    protected override ResultValue InvokeMember(string name, ResultValue target, ResultValue[] args)
    {
        amz collection = (amz)target.adds();
        if (name == StringTable.ypf(1422490493))
        {
            // Wraps the czju() result of dqsh() with its runtime type rather than a declared type.
            xzv value = collection.dqsh().czju();
            return cqvn(value, value.GetType());
        }

        if (collection.ajnl() != null)
        {
            // The key is the text after the first four characters of the name. A key that ajnl()
            // lacks falls through to base.
            if (name.StartsWith(StringTable.ypf(1422880251)))
            {
                string key = name.Substring(4);
                lsi parameter;
                if (collection.ajnl().TryGetValue(key, out parameter))
                {
                    return cqvn(parameter, parameter.GetType());
                }
            }
            else if (name.StartsWith(StringTable.ypf(1422880209)))
            {
                string key = name.Substring(4);
                lsi parameter;
                // Stores the text of args[0] in the parameter's cxwa. An unknown key is ignored
                // here, and the call still reaches base.
                if (collection.ajnl().TryGetValue(key, out parameter)) parameter.cxwa = args[0].ToString();
            }
        }

        return base.InvokeMember(name, target, args);
    }

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
