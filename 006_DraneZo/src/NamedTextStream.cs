/*
 * An EncodedSource that reports the kind passed to its constructor and always reports itself as
 * supported.
 */
using System.Text;

internal sealed class NamedTextStream : EncodedSource
{
	private readonly string kind;

	internal NamedTextStream(string name, string path, string kind, Encoding encoding) : base(name, path, encoding)
	{
		this.kind = kind;
	}

	internal override string GetKind()
	{
		return kind;
	}

	internal override bool IsSupported()
	{
		return true;
	}
}
