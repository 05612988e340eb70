using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
	/// <summary>
	/// Represents a specific implementation of metadata container.
	/// Multi-level representation of tag-based data storage that describes what type of metadata can be accessible from the container.
	/// </summary>
	public abstract partial class MetadataPackage : IEnumerable<MetadataProperty>
	{
		/// <summary>
		/// Gets the implementation descriptors.
		/// </summary>
		protected internal virtual IEnumerable<PropertyDescriptor> ImplementationDescriptors
		{
			get
			{
				// The base package declares no descriptors; derived packages override this to list
				// their own.
				yield break;
			}
		}

		/// <summary>
		/// Recursively finds the properties of the current package and its child packages that match the specified criteria.
		/// </summary>
		/// <param name="searchCallback">Search callback.</param>
		/// <returns>Properties that match searchCallback delegate.</returns>
		public IEnumerable<MetadataProperty> FindProperties(Func<MetadataProperty, bool> searchCallback)
		{
			// This method is an iterator, so the null check runs on the first MoveNext, not when
			// FindProperties is called.
			ArgumentGuard.ThrowIfNull(searchCallback, StringTable.GetTagName(-510277318));
			// Own properties come before any child's, so results are in depth-first order.
			foreach (MetadataProperty property in this)
			{
				if (searchCallback(property))
				{
					yield return property;
				}
			}
			foreach (MetadataPackage package in GetChildPackages())
			{
				// Each child applies the same callback to its own descendants.
				foreach (MetadataProperty property in package.FindProperties(searchCallback))
				{
					yield return property;
				}
			}
		}

		/// <summary>
		/// Gets the packages held by the properties of the current package.
		/// </summary>
		/// <returns>Child packages.</returns>
		internal IEnumerable<MetadataPackage> GetChildPackages()
		{
			foreach (MetadataProperty property in GetPropertyMap().Values)
			{
				// Properties without a value cannot hold packages and are skipped.
				if (property.Value == null)
				{
					continue;
				}
				MetadataPackage[] packages = property.Value.ToMetadataArray();
				for (int i = 0; i < packages.Length; i++)
				{
					MetadataPackage package = packages[i];
					// An array value may contain null entries; only non-null packages are
					// returned.
					if (package != null)
					{
						yield return package;
					}
				}
			}
		}
	}
}
