/*
 * Keeps typed references between tree nodes in step with their parent links. LoadReference reads a
 * reference from XML. It either finds an existing node in the registry by a name embedded in an
 * attribute value or builds a new node from the XML element, then wraps the result in a
 * NamedHolder and attaches it. SetReference detaches the old target before attaching a new value,
 * and Resolve releases a holder and returns its target. UpdateLink is the one place that adds the
 * owning node to, or removes it from, a target's children.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo;

internal sealed class ChangeTracker
{
	/// <summary>
	/// Used for name lookups, for building nodes, and in SetReference to decide whether a value
	/// must be recreated for this registry.
	/// </summary>
	private ResourceRegistry4 registry;

	internal ChangeTracker(ResourceRegistry4 registry)
	{
		this.registry = registry;
	}

	/// <summary>
	/// A null holder does nothing. On attach, ScaledElement, EmbeddedImage and WrapperNode3 targets
	/// get the node added to their children once. On detach, the node is removed from any target
	/// kind. The flag is also passed to the target itself between these two steps.
	/// </summary>
	private void UpdateLink<T>(TreeNode4 node, NamedHolder<T> holder, bool attach) where T : TreeNode4
	{
		if (holder != null)
		{
			TreeNode4 target = holder.GetTarget();
			if ((target is ScaledElement || target is EmbeddedImage || target is WrapperNode3) && attach && !holder.GetTarget().Children().Contains(node))
			{
				holder.GetTarget().Children().Add(node);
			}
			holder.GetTarget().__nade4a1fcc4f261d01fd2ded3(attach);
			if (!attach && holder.GetTarget().Children().Contains(node))
			{
				holder.GetTarget().Children().Remove(node);
			}
		}
	}

	internal void LoadReference<T>(TreeNode4 node, XmlElement element, ref NamedHolder<T> holder, string name) where T : TreeNode4
	{
		XmlNode xmlNode = SvgParser.SelectReferencedNode(registry, element, name);
		if (xmlNode == null)
		{
			return;
		}
		T target = null;
		// Only attribute values that contain the marker string are treated as lookups by name. The
		// name starts 14 characters after the start of the marker, with any closing brace and any
		// plain or non-breaking spaces trimmed away.
		if (xmlNode is XmlAttribute && xmlNode.Value.Contains(StringDecoder2.GetString(1581240804)))
		{
			string text = xmlNode.Value.Trim(' ', '\u00a0');
			text = text.Substring(text.IndexOf(StringDecoder2.GetString(1581240804)) + 14);
			if (text.EndsWith(StringDecoder2.GetString(1580711058)))
			{
				text = text.TrimEnd('}');
			}
			text = text.Trim(' ', '\u00a0');
			target = (T)(object)registry.FindValue((ItemContainer)(object)node, text);
		}
		// Falls back to building a node from the XML when there is no lookup name or the lookup
		// found nothing. An unsupported element name gives null and leaves the holder untouched.
		if (target == null)
		{
			target = (T)(object)CreateNode(xmlNode);
			if (target == null)
			{
				return;
			}
		}
		UpdateLink(node, holder = new NamedHolder<T>(name, target), true);
	}

	internal T Resolve<T>(NamedHolder<T> holder) where T : TreeNode4
	{
		holder?.Release();
		holder?.GetTarget().__n4deed728285d7e8fddd012cd();
		return (holder == null) ? null : holder.GetTarget();
	}

	private TreeNode4 CreateNode(XmlNode node)
	{
		string name = node.Name;
		// Drops everything up to and including the separator, so only the local name is matched.
		if (name.Contains(StringDecoder2.GetString(1580704052)))
		{
			name = name.Substring(name.IndexOf(StringDecoder2.GetString(1580704052)) + 1);
		}
		uint hash = Fnv1aHasher2.ComputeHash(name);
		// The hash only selects a case. Each case still compares the full string, so a name whose
		// hash collides returns null rather than a node of the wrong type.
		switch (hash)
		{
		case 2911022011u:
			if (name == StringDecoder2.GetString(1580252708))
			{
				return new MatrixWrapper(node, registry);
			}
			break;
		case 3924119651u:
			if (name == StringDecoder2.GetString(1580238741))
			{
				return new MatrixWrapper(node, registry);
			}
			break;
		case 3544046363u:
			if (name == StringDecoder2.GetString(1580238755))
			{
				return new PathElement2(node, registry);
			}
			break;
		case 1062369733u:
			if (name == StringDecoder2.GetString(1580474588))
			{
				return new PathElement2(node, registry);
			}
			break;
		case 4290083157u:
			if (name == StringDecoder2.GetString(1581224621))
			{
				return Fraction.FromNode(node, registry);
			}
			break;
		case 840450408u:
			if (name == StringDecoder2.GetString(1580238492))
			{
				return Fraction.FromNode(node, registry);
			}
			break;
		case 2435796598u:
			if (name == StringDecoder2.GetString(1581241685))
			{
				return Fraction.FromNode(node, registry);
			}
			break;
		case 1004866457u:
			if (name == StringDecoder2.GetString(1581240819))
			{
				return new WrapperNode3((XmlElement)node, registry);
			}
			break;
		}
		return null;
	}

	internal void SetReference<T>(TreeNode4 node, ref NamedHolder<T> holder, string name, T value) where T : TreeNode4
	{
		node.EnsureValid();
		holder?.Release();
		UpdateLink(node, holder, false);
		// A null value clears the holder. A value whose context3 is a different registry is
		// replaced by the child it creates for this registry.
		holder = ((value == null) ? null : new NamedHolder<T>(name, ((object)registry == (object)value.context3) ? value : ((T)(object)value.CreateChild(true, registry))));
		UpdateLink(node, holder, true);
	}
}
