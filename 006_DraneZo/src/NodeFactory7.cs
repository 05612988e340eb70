internal sealed partial class NodeFactory7 : StatusEventArgs
{
	/// <summary>
	/// Each factory picks a style kind and fills only the fields that style uses; Sized carries a
	/// status code.
	/// </summary>
	internal static NodeFactory7 CreateSized(string message, int status)
	{
		NodeFactory7 obj = new NodeFactory7(message, StyleKind4.Sized);
		obj.SetStatus(status);
		return obj;
	}
	/// <summary>
	/// Typed adds the package entry as context besides the status.
	/// </summary>
	internal static NodeFactory7 CreateTyped(string message, PackageEntry entry, int status)
	{
		NodeFactory7 result = new NodeFactory7(message, StyleKind4.Typed);
		result.SetStatus(status);
		result.SetContext(entry);
		return result;
	}
	/// <summary>
	/// Plain, like Basic, carries only the message.
	/// </summary>
	internal static NodeFactory7 CreatePlain(string message)
	{
		return new NodeFactory7(message, StyleKind4.Plain);
	}
	/// <summary>
	/// Ranged ties the message to an entry plus an offset and length, and sets no status.
	/// </summary>
	internal static NodeFactory7 CreateRanged(string message, PackageEntry entry, long offset, long length)
	{
		NodeFactory7 result = new NodeFactory7(message, StyleKind4.Ranged);
		result.SetContext(entry);
		result.SetOffset(offset);
		result.SetLength(length);
		return result;
	}
	internal static NodeFactory7 CreateBasic(string message)
	{
		return new NodeFactory7(message, StyleKind4.Basic);
	}
}
