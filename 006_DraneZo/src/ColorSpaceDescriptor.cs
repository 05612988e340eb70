/*
 * Reads typed entries from a dictionary node, keyed by strings that StringDecoder2 supplies, and
 * returns null when an entry is absent. IsEmpty and IsReadOnly copy a flag entry into a field and
 * fall back to the last copied value, initially false, when that entry is missing. GetMetadata
 * lazily builds a color-space object from the value entry: a name goes through ResolveColorSpace
 * and CreateColorSpaceByKind, and anything else is treated as an array.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ColorSpaceDescriptor : DictionaryNode, IKeyedCollection, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	private bool isEmpty;

	private bool isReadOnly;

	private IImageProcessor metadata;

	public INamedValue GetKeys()
	{
		if (ContainsKey(StringDecoder2.GetString(1580566002)))
		{
			INamedValue result = GetChild(StringDecoder2.GetString(1580566002)).GetYuv();
			return result;
		}
		return null;
	}

	public IStreamObject GetValue()
	{
		IStreamObject value = null;
		if (ContainsKey(StringDecoder2.GetString(1580271814)))
		{
			value = GetChild(StringDecoder2.GetString(1580271814));
			// A value for which HasWav is true is replaced by the object reached through
			// GetWav().__n7b9781da62d03563a96c605b().
			if (value.HasWav())
			{
				value = value.GetWav().__n7b9781da62d03563a96c605b();
			}
		}
		return value;
	}

	public IFlagValue GetFirstNode()
	{
		if (ContainsKey(StringDecoder2.GetString(1580727643)))
		{
			IFlagValue result = GetChild(StringDecoder2.GetString(1580727643)).GetFwk();
			return result;
		}
		return null;
	}

	public IFlagValue GetLastNode()
	{
		if (ContainsKey(StringDecoder2.GetString(1580565954)))
		{
			IFlagValue result = GetChild(StringDecoder2.GetString(1580565954)).GetFwk();
			return result;
		}
		return null;
	}

	public bool IsEmpty()
	{
		if (GetFirstNode() != null)
		{
			isEmpty = GetFirstNode().GetFlag();
		}
		return isEmpty;
	}

	public bool IsReadOnly()
	{
		if (GetLastNode() != null)
		{
			isReadOnly = GetLastNode().GetFlag();
		}
		return isReadOnly;
	}

	public IImageProcessor GetMetadata()
	{
		if (metadata == null && GetValue() != null)
		{
			if (GetValue().HasYuv())
			{
				ColorSpaceKind kind = PdfUtility.ResolveColorSpace(GetValue().GetYuv());
				// An Unknown kind leaves metadata null, so the lookup is tried again on the next
				// call.
				if (kind != ColorSpaceKind.Unknown)
				{
					metadata = PdfObjectFactory.CreateColorSpaceByKind(kind);
				}
			}
			else
			{
				metadata = PdfObjectFactory.CreateColorSpaceFromArray(GetValue().GetSdl(), null);
			}
		}
		return metadata;
	}
}
