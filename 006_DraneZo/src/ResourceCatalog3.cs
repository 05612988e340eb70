using System.Collections.Generic;

internal abstract class ResourceCatalog3
{
	/// <summary>
	///     Gets the filters table.
	/// </summary>
	protected Dictionary<string, ResourceTransform> filters;

	protected string name;

	/// <summary>
	/// Must assign filters; GetResources calls this whenever filters is still null.
	/// </summary>
	protected abstract void LoadFilters();

	public static string DefaultName = StringDecoder2.GetString(1579517414);

	/// <summary>
	///     Returns the filters table, loading it on first use.
	/// </summary>
	public Dictionary<string, ResourceTransform> GetResources()
	{
		if (filters == null)
			LoadFilters();
		return filters;
	}

	public string GetName()
	{
		return name;
	}

	public virtual string GetExtension()
	{
		return null;
	}

	public virtual bool Matches(EndpointAddress address)
	{
		return false;
	}

	internal class ResourceTransform
	{
		/// <summary>
		/// The base transforms return null; subclasses override to produce a result.
		/// </summary>
		public virtual Node10 Transform(Node10 node)
		{
			return null;
		}

		public virtual Node10 TransformAlternate(Node10 node)
		{
			return null;
		}
	}
}
