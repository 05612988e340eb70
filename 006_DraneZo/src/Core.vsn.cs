/*
 * Script element exposed to the scripting host, mapping text and attribute-backed properties onto
 * the DOM element. String properties read their attribute with a default and write it with
 * SetAttribute, while Defer reflects whether an attribute exists. An attribute-change override can
 * hand the host element to ScriptRunner when the element's flags allow it.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLScriptElement")]
[Scope(ElementKind.Window)]
internal sealed class ScriptElement2 : DomElement
{
	private readonly HostElement _host;

	[Tag("text")]
	public string Text
	{
		get
		{
			return TextContent;
		}
		set
		{
			TextContent = value;
		}
	}

	[Tag("event")]
	public string Event
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey083, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey083, value);
		}
	}

	[Tag("charset")]
	public string Charset
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aisw, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aisw, value);
		}
	}

	[Tag("defer")]
	public bool Defer
	{
		get
		{
			// True whenever the attribute node exists, whatever its value; the setter passes the
			// bool to Accessors.ApplyAttribute as a nullable.
			return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey082);
		}
		set
		{
			Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey082, new Nullable<bool>(value));
		}
	}

	[Tag("src")]
	public string Src
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey050, value);
		}
	}

	[Tag("type")]
	public string Type
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aiug, StringDecoder2.GetString(1580375338));
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aiug, value);
		}
	}

	internal override void __n0e87162b213badbabac31660(QualifiedName name, NullableText oldValue, NullableText newValue, ChangeContext context)
	{
		base.__n0e87162b213badbabac31660(name, oldValue, newValue, context);
		Node4.NodeMutationEvents events = Node4.NodeAccess.GetUserData(this);
		if (events.HasFlag(Node4.NodeMutationEvents.SubtreeModified))
		{
			// Runs only for a SubtreeModified element that is neither blocked nor completed, and
			// only when the key behind Src matches name.NamespaceUri(); the base handler has
			// already run.
			if (!events.HasFlag(ScriptRunner.ScriptFlags.BlockedFlag) && Config2.CatalogKeys.CatalogKey050.EqualsText(name.NamespaceUri()) && !events.HasFlag(ScriptRunner.ScriptFlags.CompletedFlag))
			{
				ScriptRunner.gcng((IStyleLink)_host);
			}
		}
	}

	internal static class ScriptAccessor
	{
		public static HostElement GetHostNode(ScriptElement2 element)
		{
			return element._host;
		}
	}
}
