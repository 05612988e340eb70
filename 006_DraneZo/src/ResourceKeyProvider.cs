/// <summary>
/// Assembles a string by decoding thirty stored ids and one final id and joining them in array
/// order. It exposes that string through member id 589990625: GetFlags returns a binding for that
/// id, and Invoke with it as options returns the string. Other ids go to the base class.
/// </summary>
internal sealed class ResourceKeyProvider : DynamicMemberBase
{
	/// <summary>
	/// Order matters, because parts are decoded and appended strictly by index.
	/// </summary>
	private static readonly int[] KeyParts = new int[30]
	{
		1579398407, 1579401012, 1579400911, 1579400939, 1579400851, 1579399497, 1579399521, 1579399451, 1579399572, 1579399584,
		1579399252, 1579400851, 1579399196, 1579399521, 1579399220, 1579399572, 1579399345, 1579400043, 1579400851, 1579399497,
		1579399521, 1579399451, 1579399572, 1579399955, 1579400142, 1579400851, 1579399497, 1579399521, 1579400182, 1579399572
	};

	private const int LastKeyPart = 1579399795;

	public ResourceKeyProvider()
	{
		Initialize(this);
	}

	/// <summary>
	/// Empty hook that the constructor runs.
	/// </summary>
	protected static void Initialize(ResourceKeyProvider recordFragment)
	{
	}

	public string BuildKey()
	{
		string key = StringOps.Concat(StringDecoder2.GetString(KeyParts[0]), StringDecoder2.GetString(KeyParts[1]));
		for (int i = 2; i < KeyParts.Length; i++)
		{
			key = StringOps.Concat(key, StringDecoder2.GetString(KeyParts[i]));
		}
		return StringOps.Concat(key, StringDecoder2.GetString(LastKeyPart));
	}

	public override object GetFlags(string sqlText, int commandId, bool haveParameters, bool isPrepare, bool dontUsePlanCache)
	{
		if (commandId == 589990625)
		{
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
		}
		return base.GetFlags(sqlText, commandId, haveParameters, isPrepare, dontUsePlanCache);
	}

	public override object Invoke(string rpcName, int options, object[] parameters)
	{
		if (options == 589990625)
		{
			return BuildKey();
		}
		return base.Invoke(rpcName, options, parameters);
	}
}
