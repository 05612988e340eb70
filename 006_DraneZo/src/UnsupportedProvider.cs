/*
 * Converter pair that can only build resource keys. GetUri and Resolve both call
 * ThrowHelper2.ThrowInvalidOperation and return null only if that call returns.
 */
using System;

internal sealed class UnsupportedProvider : IConverterPair
{
	/// <summary>
	/// One shared instance, since the provider keeps no state of its own.
	/// </summary>
	public static readonly IConverterPair Instance = new UnsupportedProvider();

	internal Uri GetUri()
	{
		ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502026), null);
		return null;
	}

	public ResourceKey2 CreateResult(string name, NamedSet set)
	{
		// The name argument is unused: the key takes its name from the set and is marked Bare.
		ResourceKey2 resourceKey = new ResourceKey2(set, set.GetName(), null, UriKind2.Bare);
		return resourceKey;
	}

	public ExpressionBase2 Resolve(Context6 context, ResourceKey2 key)
	{
		UnsupportedProvider.ThrowUnsupported();
		return null;
	}

	private static void ThrowUnsupported()
	{
		ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579501963), null);
	}
}
