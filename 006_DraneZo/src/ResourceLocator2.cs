/*
 * Holds either an absolute Uri or raw text stored through cosy. Its string form prefers the Uri,
 * and equality and hashing combine both parts. The nested factory turns a path into a locator,
 * resolving it against a base locator taken from the context when there is one.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class ResourceLocator2 : Value2
{
	private readonly Uri uri;

	protected ResourceLocator2(Uri uri)
	{
		this.uri = uri;
	}

	/// <summary>
	/// A non-empty absolute value is parsed as a Uri. Anything else is kept as text and the Uri
	/// stays null.
	/// </summary>
	private ResourceLocator2(string value, bool isAbsolute)
	{
		if (isAbsolute && !string.IsNullOrEmpty(value))
		{
			uri = new Uri(value);
			return;
		}
		cosy(value);
	}

	public override string __n0e0ca680fc98242befd8ef07()
	{
		if (uri == null)
		{
			return cosz();
		}
		return uri.ToString();
	}

	public override string ToString()
	{
		return __n0e0ca680fc98242befd8ef07();
	}

	/// <summary>
	/// Uses the same two parts that Equals compares, so equal locators hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = 1;
		hash = 31 * hash + EqualityHelper.HashOf(cosz());
		hash = 31 * hash + EqualityHelper.HashOf(uri);
		return hash;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!(obj is ResourceLocator2))
		{
			return false;
		}
		ResourceLocator2 other = (ResourceLocator2)obj;
		return EqualityHelper.ObjectsEqual(cosz(), other.cosz()) && EqualityHelper.ObjectsEqual(uri, other.uri);
	}

	internal sealed class ResourceLocatorFactory : ResolverNode
	{
		public override Value2 ResolveTarget(ParseContext context, string path, TreeNodeBase node)
		{
			Value2 result = null;
			// Paths matching the pattern skip resolution and are stored as raw text.
			if (Regex.Match(path, StringDecoder2.GetString(1579520686)).Success)
			{
				return new ResourceLocator2(path, false);
			}
			// Any exception here, including a failed cast of the context value, is rethrown as
			// LabelledItem.
			try
			{
				string s = Formatter.avsz(path);
				ResourceLocator2 baseLocator = (ResourceLocator2)context.alau(275, true, false);
				if (baseLocator != null)
				{
					// Keeps the original path text alongside the resolved Uri.
					result = new ResourceLocator2(new XmlUrlResolver().ResolveUri(baseLocator.uri, s));
					result.cosy(path);
				}
				else if (cadp == 275)
				{
					result = new ResourceLocator2(new Uri(s));
					result.cosy(path);
				}
				else
				{
					result = new ResourceLocator2(path, false);
				}
			}
			catch (Exception)
			{
				throw new LabelledItem(StringDecoder2.GetString(1579523400));
			}
			return result;
		}
	}
}
