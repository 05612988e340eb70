using System.Collections.Generic;

/// <summary>
/// Groups items by their type code and by the names registered in three named value maps.
/// </summary>
/// <seealso cref="DependencyResolver" />
internal sealed class ItemGroupProvider : DependencyResolver
{
	/// <summary>
	/// Gets the key name of this provider.
	/// </summary>
	/// <returns>The key name.</returns>
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376837);
	}

	/// <summary>
	/// Gets the value type of this provider.
	/// </summary>
	/// <returns><see cref="ValueKind2.ItemGroups"/>.</returns>
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ItemGroups;
	}

	/// <summary>
	/// Gets a value indicating whether the provider yields raw values.
	/// </summary>
	/// <returns>Always <see langword="false"/>.</returns>
	public override bool IsRawValue()
	{
		return false;
	}
	
	/// <summary>
	/// Gets the keys of the groups this provider produces.
	/// </summary>
	/// <returns>A list with the three group keys.</returns>
	public override System.Collections.Generic.List<string> GetDependencyKeys()
	{
		return new System.Collections.Generic.List<string> { StringDecoder2.GetString(1580376957), StringDecoder2.GetString(1580376855), StringDecoder2.GetString(1580376895) };
	}
	
	/// <summary>
	/// Sorts the items below the specified measurement into three groups.
	/// </summary>
	/// <param name="styles">The style engine that supplies the named value maps.</param>
	/// <param name="root">The measurement whose items are grouped.</param>
	/// <returns>The groups, keyed by the keys returned from <see cref="GetDependencyKeys"/>.</returns>
	protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine styles, IMeasurement root)
	{
		Registry2<CssValue3> primaryRegistry = ((NamedValueParser)styles.GetProperty(ValueKind2.PrimaryNames)).GetRegistry();
		Registry2<CssValue3> secondaryRegistry = ((NamedValueParser)styles.GetProperty(ValueKind2.SecondaryNames)).GetRegistry();
		Registry2<CssValue3> tertiaryRegistry = ((ResolverBase4)styles.GetProperty(ValueKind2.TertiaryNames)).GetRegistry();
		System.Collections.Generic.List<IMeasurement> primaryItems = new System.Collections.Generic.List<IMeasurement>();
		System.Collections.Generic.List<IMeasurement> secondaryItems = new System.Collections.Generic.List<IMeasurement>();
		System.Collections.Generic.List<IMeasurement> tertiaryItems = new System.Collections.Generic.List<IMeasurement>();

		foreach (IMeasurement item in TokenSplitter.dlsn(root))
		{
			short code = item.GetInt16();
			switch (code)
			{
				case 12:
				case 51:
					primaryItems.Add(item);
					secondaryItems.Add(item);
					tertiaryItems.Add(item);
					break;
					
				// Named items go to each group whose map knows the name.
				case 35:
					string name = item.GetLabel().ToLowerInvariant();
					if (primaryRegistry.fauk(name) != null)
						primaryItems.Add(item);
					if (secondaryRegistry.fauk(name) != null)
						secondaryItems.Add(item);
					if (tertiaryRegistry.fauk(name) != null)
						secondaryItems.Add(item);
					break;

				case 27:
					primaryItems.Add(item);
					break;

				case 13: case 14: case 15: case 16: case 17:
				case 18: case 19: case 20: case 21: case 22: case 23: case 66:
					tertiaryItems.Add(item);
					break;
			}
		}

		return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>()
		{
			{StringDecoder2.GetString(1580376957), primaryItems}, {StringDecoder2.GetString(1580376855), secondaryItems},
			{StringDecoder2.GetString(1580376895), tertiaryItems}
		};
	}
}
