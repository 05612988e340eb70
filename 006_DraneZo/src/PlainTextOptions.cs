/// <summary>
/// Configuration node with a fixed element name.
/// </summary>
internal sealed class PlainTextOptions : ContainerNode2
{
	/// <summary>
	/// Creates a new instance of this node.
	/// </summary>
	internal override ConfigNode ParentNode()
	{
		// Returns a fresh instance of this type, not the node's actual parent.
		return new PlainTextOptions();
	}

	/// <summary>
	/// Gets the element name of this node.
	/// </summary>
	internal static string GetTypeName()
	{
		// Element name this node is matched by when reading configuration.
		return StringDecoder2.GetString(1580670198);
	}

	/// <summary>
	/// Gets the element name of this node.
	/// </summary>
	internal override string __nb54bbfe4de0a2a37b40b0702()
	{
		return GetTypeName();
	}

	/// <summary>
	/// Gets the names of the child nodes this node accepts.
	/// </summary>
	internal override string[] GetChildNames()
	{
		// A new array is built on every call, so callers may modify the result.
		return new string[2]
		{
			CharacterTable.byvy(),
			XmlAttributeHandler.GetAttributeName()
		};
	}
}
