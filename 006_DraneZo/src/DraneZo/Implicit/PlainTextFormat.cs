/*
 * A config node type named "UNDEFINED" that declares no child names. ParentNode returns a fresh
 * instance of the same type.
 */
using System.Collections.Concurrent;

namespace DraneZo.Implicit
{
	internal sealed class PlainTextFormat : ContainerNode2
	{
		internal override ConfigNode ParentNode()
		{
			return new PlainTextFormat();
		}

		internal static string GetFormatName()
		{
			return "UNDEFINED";
		}

		internal override string __nb54bbfe4de0a2a37b40b0702()
		{
			return GetFormatName();
		}

		internal override string[] GetChildNames()
		{
			return new string[0];
		}
	}
}
