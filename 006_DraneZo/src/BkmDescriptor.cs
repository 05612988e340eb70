/*
 * Describes bkm to RegistrationBase. The static constructor caches typeof(bkm) for WrappedType,
 * and RegisterMetadata passes three StringTable names to anfa. ApplyPropertyValues also adds one
 * read-write name for each key of the target's akjm() collection. InvokeMember answers one fixed
 * name and two name prefixes, looking up the part after the prefix in that same collection, and
 * passes anything else to the base class.
 */
using System;
using System.Collections.Generic;

internal sealed partial class BkmDescriptor : RegistrationBase
{
	static BkmDescriptor()
	{
		bhfu = typeof(bkm);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320853783), AccessLevel.Read);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bhfu;
	}

	protected override void ApplyPropertyValues(ScriptValue value)
	{
        base.ApplyPropertyValues(value);
		bkm target = value.__n9eef85fa4a3690657110e47c() as bkm;
		// akjo() and akjp(true) work as a once-only flag, so a given target's keys are passed to
		// anfa the first time it is applied and not on later calls.
		if(target != null && target.akjm() != null && !target.akjo())
		{
			foreach (KeyValuePair<string, QwgRecord> entry in target.akjm())
			{
				anfa(entry.__n0ef55af0c83ea92055980e45(), AccessLevel.ReadWrite);
			}
			target.akjp(true);
		}
	}

    protected override ScriptValue InvokeMember(string name, ScriptValue instance, ScriptValue[] arguments)
    {
        bkm target = (bkm)instance.__n9eef85fa4a3690657110e47c();
        ejh result;

        if (name == StringTable.xlq(-320853764))
        {
            result = target.apsl().fhbx();
            return dawo(result, result.GetType());
        }
        else if (target.akjm() != null)
        {
            if (name.StartsWith(StringTable.xlq(-320518767)))
            {
                // Substring(4) drops the first four characters of the name, and the rest is used
                // as the collection key.
                string key = name.Substring(4);
                QwgRecord record;

                if (target.akjm().__n83ea39c2e0968783a5a78967(key, out record))
                    return dawo(record, record.GetType());
            }
            else if (name.StartsWith(StringTable.xlq(-320518746)))
            {
                string key = name.Substring(4);
                QwgRecord record;

                // When the key is found the value is stored in edom but nothing is returned, so
                // control still goes on to base.InvokeMember.
                if (target.akjm().__n83ea39c2e0968783a5a78967(key, out record))
                    record.edom = arguments[0].ToString();
            }
        }

        return base.InvokeMember(name, instance, arguments);
    }

    [System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
