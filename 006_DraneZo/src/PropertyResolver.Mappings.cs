internal sealed partial class PropertyResolver : FunctionBase
{
    /// <summary>
    /// ItemType returns this type, which the static constructor sets once.
    /// </summary>
    static PropertyResolver() { duhb = typeof(ckg); }

    public override void RegisterMappings()
    {
        // The two names registered with anez are also resolved below as calls that pass args[0] to
        // source.
        anez(StringTable.xlq(-320853926));
        anez(StringTable.xlq(-320853912));
        anfa(StringTable.xlq(-320192405), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-320854011), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-320853994), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-319881975), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-319883920), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320853979), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-319827766), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-320853975), AccessLevel.ReadOnly);
        anfa(StringTable.xlq(-320518772), AccessLevel.ReadOnly);
    }

    public override System.Type ItemType
    {
        get { return duhb; }
    }

    protected override ScriptValue ResolveProperty(string name, ScriptValue target, ScriptValue[] args)
    {
        var source = (ckg)target.__n9eef85fa4a3690657110e47c();

        // Each case first matches the hash and then compares the exact string, so a hash collision
        // falls to break and the final throw. Renaming a member means changing its case constant
        // to the new string's HashFunction.fqfu value.
        switch (HashFunction.fqfu(name))
        {
            case 130311835u: if (name == StringTable.xlq(-320853563)) return dawk(); break;
            case 3098427267u: if (name == StringTable.xlq(-320853545)) return dawk(); break;
            case 1057729516u: if (name == StringTable.xlq(-320853532)) return dawk(); break;
            case 1616902907u: if (name == StringTable.xlq(-320853505)) return dawp(source.apse()); break;
            case 1130692372u: if (name == StringTable.xlq(-320853632)) return dawr(source.apsa()); break;
            // This case and the two below need at least one argument; args[0] is converted with
            // ToString.
            case 3947699407u: { if (name == StringTable.xlq(-320853616)) { source.apsf(args[0].ToString()); return dawk(); } break; }
            // A null lookup result becomes dawk(); otherwise the item is wrapped with its runtime
            // type.
            case 825860179u: { if (name == StringTable.xlq(-320853926)) { HostObject item = source.apsk(args[0].ToString()); if (item == null) return dawk(); else return dawo(item, item.GetType()); } break; }
            case 2646020704u: { if (name == StringTable.xlq(-320853912)) { ScriptObject entry = source.apsm(args[0].ToString()); return dawo(entry, entry.GetType()); } break; }
            case 1966158613u: if (name == StringTable.xlq(-320853599)) return dawo(source.apsi(), source.apsi().GetType()); break;
            case 350250280u: if (name == StringTable.xlq(-320853583)) return dawo(source.apsg(), source.apsg().GetType()); break;
            case 3023629211u: if (name == StringTable.xlq(-320853696)) return dawp(source.apsd()); break;
            // This name returns the target wrapper itself.
            case 1852877164u: if (name == StringTable.xlq(-320853672)) return target; break;
        }
        // Any name not matched above throws; there is no fallback to the base class.
        throw new OperationException(StringTable.xlq(-320842734));
    }

    protected override System.Type ContainerType
    {
        get { return ObjectConverter.cyfb; }
    }
}
