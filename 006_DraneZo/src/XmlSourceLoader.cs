/*
 * Checks whether the file at the context's base URI loads as XML, resolving external resources
 * through a ResourceUrlResolver on the context's network object. Returns one ElementBinding for
 * the body when loading throws, otherwise an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class XmlSourceLoader : NamedProvider, IItemProvider
{
	public XmlSourceLoader() : base(StringTable5.Lookup(-845017704), StringTable5.Lookup(-845017682))
	{
		base.gqsr(StringTable5.Lookup(-845017529));
	}

	internal override IList<ElementBinding> GetItems(Context4 context)
	{
		List<ElementBinding> list = new List<ElementBinding>();
		// A base URI ending in a separator has an empty file name, so no load is tried.
		if (Path.GetFileName(context.BaseURI).Length > 0)
		{
			Uri uri = new Uri(context.BaseURI);
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = new ResourceUrlResolver(context.Context.Network);
			try
			{
				xmlDocument.Load(uri.LocalPath);
			}
			catch (Exception)
			{
				list.Add(new ElementBinding(this, this.gqss(), new ObjectKindWrapper(context.Body)));
			}
		}
		return list;
	}
}
