/*
 * Resource document backed by an in-memory stream, with its description and extension read from
 * the string table. Cloning first checks that the document is still open, then builds a copy bound
 * to another registry.
 */
using System.IO;

internal sealed partial class BinaryLoader : ResourceDocument
{
	internal override Stream CreateStream()
	{
		Stream result = new MemoryStream();
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetDescription()
	{
		return StringDecoder2.GetString(1581242340);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetExtensionName()
	{
		return StringDecoder2.GetString(1581242359);
	}

	internal override ResourceDocument CloneFor(ResourceRegistry4 registry)
	{
		EnsureNotClosed();
		ResourceDocument result = new BinaryLoader(registry, this);
		return result;
	}
}
