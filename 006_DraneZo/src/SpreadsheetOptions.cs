using Newtonsoft.Json;
using System.Drawing;
using System.Text;

/// <summary>
/// Configuration node read from XML together with its recognized child elements.
/// </summary>
internal sealed class SpreadsheetOptions : ContainerNode2
{
	/// <summary>
	/// Child elements whose names appear in this list are read by the matcher; the order of this
	/// array is the order handed to it.
	/// </summary>
	private readonly string[] childElementNames = new string[11]
	{
		ImageElement5.DefaultFamilyName(),
		ShapeRenderer4.GetLabel(),
		BulletArea.DefaultName(),
		ih.afib(),
		DateFormatConverter.GetDefaultName(),
		BasicDefaults.GetSingleDisplayName(),
		PlaceholderElement3.GetTitle(),
		NumberFormatter.GetKeyName(),
		ProviderDescriptor.GetName12(),
		SymbolFontProvider.GetSymbolName(),
		TextElement3.GetTypeName()
	};

	internal SpreadsheetOptions()
		: base()
	{
		// Both properties are registered with an empty string default when the node is created.
		PropertyFactory.Create(this, StringDecoder2.GetString(1580374556), string.Empty);
		PropertyFactory.Create(this, StringDecoder2.GetString(1580917849), string.Empty);
	}

	/// <summary>
	/// Reads the recognized child elements, then the base content.
	/// </summary>
	internal override void __n4deed728285d7e8fddd012cd(XmlContext context, System.Xml.XmlNode node)
	{
		XmlChildMatcher matcher = new XmlChildMatcher(childElementNames, this);
		// Recognized children are read before base content so the base read sees the node with its
		// children already applied.
		matcher.ReadChildren(context, node, this);
		base.__n4deed728285d7e8fddd012cd(context, node);
	}

	/// <summary>
	/// Creates a new instance of this node.
	/// </summary>
	internal override ConfigNode ParentNode()
	{
		// Returns a fresh, empty instance of this type, not the node's actual parent.
		return new SpreadsheetOptions();
	}

	/// <summary>
	/// Gets the element name of this node.
	/// </summary>
	internal static string GetTypeName()
	{
		return StringDecoder2.GetString(1580922433);
	}

	/// <summary>
	/// Gets the element name of this node.
	/// </summary>
	internal override string __nb54bbfe4de0a2a37b40b0702()
	{
		return GetTypeName();
	}

	/// <summary>
	/// Applies layout; this node does nothing here.
	/// </summary>
	internal void ApplyLayout(ContentWriter7 eval, PointF pt, SizeF sz)
	{
	}

	/// <summary>
	/// Gets the names of the child nodes this node accepts.
	/// </summary>
	internal override string[] GetChildNames()
	{
		// A new array is built on every call, so callers may modify the result without affecting
		// this node.
		return new string[2]
		{
			CharacterTable.byvy(),
			ChoiceFieldBase.GetKindName()
		};
	}
}
