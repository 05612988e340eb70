/*
 * Collection created under a parent context, with its storage key resolving to
 * ConnectionParameters.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class TextRecord5 : DiagramCollection
{
	[SpecialName]
	internal override string ResolveStorageKey()
	{
		return "ConnectionParameters";
	}

	internal TextRecord5(ParentContext parent) : base(parent)
	{
	}
}
