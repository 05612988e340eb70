/*
 * Pairs a name, an ImageMetrics kind and a byte array, all set once in the constructor; GetContent
 * returns the stored array itself.
 */
using System.Security;
using System.Security.Permissions;

internal sealed class PackageEntry
{
	private readonly string name;

	private readonly ImageMetrics kind;

	private readonly byte[] content;

	internal PackageEntry(string name, ImageMetrics kind, byte[] content)
	{
		this.name = name;
		this.kind = kind;
		this.content = content;
	}

	internal string GetName()
	{
		return name;
	}

	internal ImageMetrics GetKind()
	{
		return kind;
	}

	internal byte[] GetContent()
	{
		return content;
	}
}
