/// <summary>
/// Holds a flag byte, name, filter and string list, exposing bits 2 and 8 as booleans and copying
/// the filter's items into a new array.
/// </summary>
internal sealed class ConnectionDetails
{
	internal byte flags;

	internal string name;

	internal DataSourceBase2 filter;

	internal System.Collections.Generic.List<string> values;

	public ConnectionDetails()
	{
	}

	internal string[] GetValuesArray()
	{
		// Only a ResolveResult of 0 leads to copying; otherwise, or with a null filter or null
		// Items, null is returned.
		if (filter != null && (int)filter.ResolveResult() == 0)
		{
            ConnectionTextSettings settings = (ConnectionTextSettings)filter;
			if (settings.Items != null)
			{
				string[] array = new string[settings.Items.Count];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = settings.Items[i];
				}
				return array;
			}
		}
		return null;
	}

	internal void CopyFrom(ConnectionDetails other)
	{
		flags = other.flags;
		name = other.name;
		// Reference copy: both instances then share one values list and one filter object.
		values = other.values;
		filter = other.filter;
	}

	internal bool IsFlag2Set()
	{
		return (flags & 2u) > 0u;
	}

	internal void SetFlag2(bool value)
	{
		if (value)
		{
			flags |= 2;
		}
		else
		{
			flags = (byte)(flags & 253u);
		}
	}

	internal bool IsFlag8Set()
	{
		return (flags & 8u) > 0u;
	}

	internal void SetFlag8(bool value)
	{
		if (value)
		{
			flags |= 8;
		}
		else
		{
			flags = (byte)(flags & 247u);
		}
	}
}
