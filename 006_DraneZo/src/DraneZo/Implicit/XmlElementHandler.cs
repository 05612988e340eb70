/*
 * A config node named "DeviceN". When handling an XML node, it calls context.GetValue on that node
 * before the base handling runs. ParentNode returns a fresh instance.
 */
using System.Collections.Concurrent;
using System.Xml;

namespace DraneZo.Implicit
{
	internal sealed class XmlElementHandler : ConfigNode
	{
		internal override void __n4deed728285d7e8fddd012cd(XmlContext context, XmlNode node)
		{
			context.GetValue(node);
			base.__n4deed728285d7e8fddd012cd(context, node);
		}

		internal override ConfigNode ParentNode()
		{
			return new XmlElementHandler();
		}

		internal static string GetElementName()
		{
			return "DeviceN";
		}

		internal override string __nb54bbfe4de0a2a37b40b0702()
		{
			return GetElementName();
		}
	}
}
