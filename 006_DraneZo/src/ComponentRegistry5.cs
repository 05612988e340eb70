/*
 * Maps catalog names to ResourceCatalog3 instances and to each catalog's table of
 * ResourceTransform entries, and resolves a catalog and resource name pair to a transform.
 * Register fills both dictionaries under the same name, and a repeated name makes Dictionary.Add
 * throw ArgumentException. Resolve falls back to the catalog's default entry, throws
 * LocatedException for a registered catalog that yields no transform, and builds a LabelRewriter
 * for an unknown catalog.
 */
using System;
using System.Collections.Generic;

internal sealed class ComponentRegistry5
{
	protected Dictionary<string, Dictionary<string, ResourceCatalog3.ResourceTransform>> ProvidersByName = new Dictionary<string, Dictionary<string, ResourceCatalog3.ResourceTransform>>();

	protected Dictionary<string, ResourceCatalog3> DescriptorsByName = new Dictionary<string, ResourceCatalog3>();

	/// <summary>
	/// The options argument is not stored or read.
	/// </summary>
	public ComponentRegistry5(LoadOptions2 options)
	{
		InitializeDefaults();
	}

	private static void InitializeDefaults()
	{
	}

	public void Register(string typeName)
	{
		// Type.GetType returns null for a name it cannot find, and then the next line throws; the
		// type also needs a public parameterless constructor.
		Type type = Type.GetType(typeName);
		ResourceCatalog3 Item = (ResourceCatalog3)type.GetConstructor(Type.EmptyTypes).Invoke(null);
		this.Register(Item);
	}

	public void Register(ResourceCatalog3 catalog)
	{
		this.ProvidersByName.Add(catalog.GetName(), catalog.GetResources());
		this.DescriptorsByName.Add(catalog.GetName(), catalog);
	}

	public ResourceCatalog3.ResourceTransform Resolve(string catalogName, string resourceName, IViewportInfo viewport)
	{
		ResourceCatalog3.ResourceTransform transform = null;
		Dictionary<string, ResourceCatalog3.ResourceTransform> dictionary;
		if (this.ProvidersByName.TryGetValue(catalogName, out dictionary))
		{
			// For a registered catalog, a missing resource name uses the DefaultName entry, and
			// the indexer throws KeyNotFoundException if that entry is absent too.
			transform = (dictionary.ContainsKey(resourceName) ? dictionary[resourceName] : dictionary[ResourceCatalog3.DefaultName]);
		}
		// Null here means either the catalog name is unknown or the entry found was itself null.
		if (transform == null)
		{
			if (this.DescriptorsByName.ContainsKey(catalogName))
			{
				throw new LocatedException(Node10.ajwy(viewport) + StringDecoder2.GetString(1579517430) + Node10.ajwr(catalogName, resourceName), viewport);
			}
			transform = new LabeledNode4.LabelRewriter(catalogName);
		}
		return transform;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unregistered name; ContainsDescriptor checks first.
	/// </summary>
	public ResourceCatalog3 GetDescriptor(string catalogName)
	{
		return this.DescriptorsByName[catalogName];
	}

	public bool ContainsDescriptor(string catalogName)
	{
		return this.DescriptorsByName.ContainsKey(catalogName);
	}
}
