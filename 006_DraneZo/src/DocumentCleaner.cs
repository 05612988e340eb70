/// <summary>
/// Initialize runs the base setup and re-encodes matching images across the catalog's xref. It then
/// prunes the AcroForm dictionary: one entry is dropped if present, and when a selection exists,
/// its object tree is removed from the resource store before a second key is removed. Initialize
/// returns true whenever these steps finish without throwing.
/// </summary>
internal sealed class DocumentCleaner : DocumentEncryptor
{
	private void RemoveObjectTree(IChannelState state)
	{
		INamedValueMap dictionary = null;
		// A failure to read the dictionary is swallowed and, like a null result, ends the walk for
		// this node without removing the node itself from the store.
		try
		{
			dictionary = state.GetDictionary();
		}
		catch
		{
		}
		if (dictionary == null)
		{
			return;
		}
		if (dictionary[StringDecoder2.GetString(1580565954)] is JsonArrayNode)
		{
			IMutableNodeList kids = dictionary[StringDecoder2.GetString(1580565954)].GetSdl();
			// The walk goes depth first: each array element that is a state has its own subtree
			// cleared, elements of other types are skipped, and every node removes itself only
			// after its children.
			for (int i = 0; i < kids.GetCount(); i++)
			{
				if (kids[i] is IChannelState)
				{
					RemoveObjectTree(kids[i] as IChannelState);
				}
			}
		}
		else if (dictionary[StringDecoder2.GetString(1580565954)] is IChannelState child)
		{
			GetResourceStore().Remove4(child);
		}
		GetResourceStore().Remove4(state);
	}

	private void CleanCatalog()
	{
		if (Catalog.AcroForm().GetDictionary()[StringDecoder2.GetString(1581158179)] != null)
		{
			Catalog.AcroForm().GetDictionary().RemoveChild(StringDecoder2.GetString(1581158179));
		}
		if (Catalog.AcroForm().GetSelection() != null)
		{
			RemoveObjectTree(Catalog.AcroForm().GetSelection());
			Catalog.AcroForm().GetDictionary().RemoveChild(StringDecoder2.GetString(1580230644));
		}
	}

	public override bool Initialize(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool strictMode, DraneZo.ConvertErrorAction errorAction)
	{
		base.Initialize(writer, format, document, strictMode, errorAction);
		ReencodeMatchingImages(Catalog.GetXref(), StringDecoder2.GetString(1581141102));
		CleanCatalog();
		return true;
	}
}
