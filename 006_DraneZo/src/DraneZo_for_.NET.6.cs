/// <summary>
/// Two classes. RoundedValueSerializer registers Quantity as its type and writes a value rounded up
/// with Ceiling, as an int when the IntegerType check passes and as a double otherwise.
/// PathResolver sets bsoz to the default in bsox, then switches it to the given name when a
/// case-insensitive check of that name against knownNames succeeds.
/// </summary>
[System.Serializable]
internal sealed class RoundedValueSerializer : ValueSerializerBase
{
	private bool initialized = false;

	public RoundedValueSerializer()
	{
		// A new instance always starts with initialized false, so this constructor always runs
		// InitializeTypes.
		bool flag = !initialized;
		if (flag)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public RoundedValueSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetTypeLabel()
	{
		return StringTable.aeqn(-566366299);
	}

	private void InitializeTypes()
	{
		erpj = new System.Type[] { typeof(Quantity) };
	}

    public override bool WriteRounded(Info2 info)
    {
        var item = info.__ncfe81291ec7cc70b74618fad();
        // Ceiling rounds toward positive infinity: 2.1 gives 3 and -2.9 gives -2.
        double val = System.Math.Ceiling(item.__naf395a40fd059796e6544201());
        bool val2 = info.__ne07a155e6c2aee97f44fa957(typeof(IntegerType));
        if (val2)
        {
            // After Ceiling the value is whole, so the cast turns 3.0 into 3 without dropping a
            // fraction.
            info.__nc9c6e8b87a418ddaf2d4b174((int)val);
        }
        else
        {
            info.__nc9c6e8b87a418ddaf2d4b174(val);
        }
        return true;
    }
}

internal sealed class PathResolver : AttachmentBase
{
	private string knownNames = StringTable.aeqn(-566527190);

	public PathResolver(string name, ExecutionContext context)
	{
		bsoy = name;
		bsow = context;
		bspb = false;
		bsox = StringTable.aeqn(-566615658);
		bspd = false;
	}

	public override void Attach(ExecutionContext context)
	{
	}

	public override void Resolve()
	{
		// bsoz starts from the default given in the constructor and stays there unless the check
		// below succeeds.
		bsoz = bsox;
		// The same marker string is added before and after bsoy before the check against
		// knownNames.
		if (TextUtil.frib(knownNames, StringTable.aeqn(-566607535) + bsoy + StringTable.aeqn(-566607535), ignoreCase: true))
		{
			bsoz = bsoy;
		}
	}
}
