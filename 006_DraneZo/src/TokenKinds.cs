/*
 * Declares two shared Marker instances, Opening and Closing, each built from a decoded string with
 * no error details.
 */
using System;

internal abstract partial class TokenKinds : GroupNode3
{
	public sealed partial class Marker : EnumBase
	{
		public static Marker Opening = new (StringDecoder2.GetString(1581226752), Array.Empty<ErrorDetail>());

		public static Marker Closing = new (StringDecoder2.GetString(1581226797), Array.Empty<ErrorDetail>());
	}
}
