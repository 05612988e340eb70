/*
 * Mode subtype whose only override returns one fixed decoded string.
 */
using System.Runtime.CompilerServices;

internal sealed class MinimalMode : ChannelMode2
{
	[SpecialName]
	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.DecodeString(1580339314);
	}
}
