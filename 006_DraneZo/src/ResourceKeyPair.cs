/*
 * Pairs a stream filter with a byte codec, built through their factories either from two
 * ObjectKind3 values or from two names. Both are set once in the constructor and returned as they
 * are by Key and Value.
 */
using System.Runtime.CompilerServices;

internal sealed class ResourceKeyPair : IResourceProvider5
{
	private readonly IStreamFilter2 _key;
	private readonly ByteCodec2 _value;
	public ResourceKeyPair(ObjectKind3 keyKind, ObjectKind3 valueKind)
	{
		_key = ResultFactory3.CreateByKind(keyKind);
		_value = ObjectFactory8.Create(valueKind);
	}
	/// <summary>
	/// Constructor
	/// </summary>
	public ResourceKeyPair(string keyName, string valueName)
	{
		_key = ResultFactory3.CreateFromText(keyName);
		_value = ObjectFactory8.Create(valueName);
	}
	[SpecialName]
	public IStreamFilter2 Key() => _key;
	[SpecialName]
	public ByteCodec2 Value() => _value;
}
