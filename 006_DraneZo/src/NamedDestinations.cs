/*
 * Presents a named-value map as a destination collection, converting entries to appointments on
 * read and wrapping appointments in new dictionary nodes on write.
 */
using System.Collections.Generic;

internal sealed class NamedDestinations : DraneZo.INamedDestinationCollection
{
	private INamedValueMap destinations;

	public NamedDestinations(INamedValueMap dictionary)
	{
		destinations = dictionary;
	}

	public void Remove(string name)
	{
		destinations.RemoveChild(name);
	}

	public void Add(string name, DraneZo.Annotations.IAppointment obj)
	{
		this[name] = obj;
	}

	public string[] Names
	{
		get
		{
			// Returns a new array copied from the keys, so later changes to the map do not alter
			// it.
			string[] array = new string[destinations.Keys().Count];
			destinations.Keys().CopyTo(array, 0);
			return array;
		}
	}

	public int Count => destinations.Keys().Count;

	public DraneZo.Annotations.IAppointment this[string name]
	{
		get
		{
			if (destinations.ContainsKey(name))
			{
				IStreamObject obj = destinations[name];
				// An entry with a non-null GetSdl result is converted directly. Otherwise the
				// child under a fixed key of its nested map is converted, and anything else yields
				// null.
				if (obj.GetSdl() != null)
				{
					return DestinationConverter.ToAppointment(obj);
				}
				if (obj.__na9da9eac0c02df734c1add76() != null && obj.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580717241)))
				{
					return DestinationConverter.ToAppointment(obj.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580717241)]);
				}
			}
			return null;
		}
		set
		{
			// The map is cast to DocumentContext, so the setter needs a map that is also a
			// DocumentContext. The item goes under the same key the getter reads.
			IStreamObject item = DestinationConverter.ToDestination((DocumentContext)destinations, value);
			INamedValueMap dictionary = new DictionaryNode((DocumentContext)destinations);
			dictionary.AddChild(StringDecoder2.GetString(1580717241), item);
			dictionary.AddChild(StringDecoder2.GetString(1580566002), new PathReference(StringDecoder2.GetString(1581203928)));
			destinations.AddChild(name, (IStreamObject)dictionary);
		}
	}
}
