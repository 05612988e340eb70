/*
 * Builds a PageStyle2 from a token reader by walking named sections and handing each child element
 * to a reader for descriptors or for one of two entry lists. ResolveIdentity is the entry point:
 * it stores the reader and a fresh style in fields that every section reader shares, so calls on
 * one instance must not overlap. One root kind can also pull in imported text through the
 * resolver.
 */
using System.Collections.Generic;

internal sealed class StyleSheetParser : IFactoryProvider
{
	public PageStyle2 ResolveIdentity(TokenReader3 source)
	{
		reader = source;
		style = new PageStyle2();
		string text = source.ejok();
		if (text != null)
		{
			if (!(text == StringTable5.Lookup(-844398455)))
			{
				if (!(text == StringTable5.Lookup(-845109190)))
				{
					source.ejnv();
				}
				else
				{
					// The attribute defaults to an empty string and is stored on the style before
					// the import is tried; the root section of the original reader is read only
					// when the import succeeds.
					string text2 = source.ejnx(StringTable5.Lookup(-845107392), string.Empty);
					style.fshp(text2);
					if (ReadImported(text2))
					{
						ReadSection(StringTable5.Lookup(-845109190));
					}
				}
			}
			else
			{
				ReadSection(StringTable5.Lookup(-844398455));
			}
		}
		else
		{
			source.ejnv();
		}
		return style;
	}

	private bool ReadImported(string section)
	{
		TokenReader3 previous = reader;
		bool result;
		// The finally block restores the caller's reader even when transforming or reading throws,
		// so later ReadSection calls continue on the original input.
		try
		{
			string text = resolver.Transform(section);
			if (!StreamCopier.beqi(text))
			{
				bool flag = false;
				result = flag;
			}
			else
			{
				if (section == StringTable5.Lookup(-844991376))
				{
					// For this section the text loses its first and last five characters and is
					// wrapped in two fixed strings; for example, 20 characters keep indexes 5 to
					// 14, and text shorter than ten characters makes Substring throw.
					text = StringTable5.Lookup(-844398438) + text.Substring(5, text.Length - 10) + StringTable5.Lookup(-844398419);
					section = StringTable5.Lookup(-844398416);
				}
				reader = new TokenReader3(text, new System.Collections.Generic.Dictionary<string, string>());
				ReadSection(section);
				result = true;
			}
		}
		finally
		{
			reader = previous;
		}
		return result;
	}

	private void ReadSection(string sectionName)
	{
		while (reader.ejnt(sectionName))
		{
			string text = reader.ejok();
			if (text != null)
			{
				int num;
				// The name-to-case table is built on first use and kept in a static that every
				// parser shares.
				if (CharMapTables.CharMapTable11 == null)
				{
					System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(6);
					dictionary.Add(StringTable5.Lookup(-844398268), 0);
					dictionary.Add(StringTable5.Lookup(-845107371), 1);
					dictionary.Add(StringTable5.Lookup(-844398250), 2);
					dictionary.Add(StringTable5.Lookup(-844398246), 3);
					dictionary.Add(StringTable5.Lookup(-844398226), 4);
					dictionary.Add(StringTable5.Lookup(-844991376), 5);
					CharMapTables.CharMapTable11 = dictionary;
				}
				if (CharMapTables.CharMapTable11.TryGetValue(text, out num))
				{
					switch (num)
					{
					case 0:
						ReadDescriptors();
						continue;
					case 1:
						ReadPrimaryEntries();
						continue;
					case 2:
						ReadSecondaryEntries();
						continue;
					case 3:
					case 4:
					case 5:
						reader.ejnv();
						continue;
					}
				}
			}
			// Unknown or null element names end up here; matched names continue before reaching
			// it.
			reader.ejnv();
		}
	}

	private void ReadSecondaryEntries()
	{
		while (reader.ejnt(StringTable5.Lookup(-844398250)))
		{
			string text = reader.ejok();
			if (text == null || !(text == StringTable5.Lookup(-844685839)))
			{
				reader.ejnv();
			}
			else
			{
				ReadEntry(false);
			}
		}
	}

	private void ReadEntry(bool primary)
	{
		string text = reader.ejnx(StringTable5.Lookup(-844749392), string.Empty);
		string text2 = reader.ejnx(StringTable5.Lookup(-844398223), string.Empty);
		// An entry missing either attribute is dropped without any error.
		if (text2.Length == 0 || text.Length == 0)
		{
			return;
		}
		if (primary)
		{
			style.fshn().gceo(text, text2);
		}
		else
		{
			style.fshn().gcep(text, text2);
		}
	}

	private void ReadPrimaryEntries()
	{
		while (reader.ejnt(StringTable5.Lookup(-845107371)))
		{
			string text = reader.ejok();
			if (text == null || !(text == StringTable5.Lookup(-844685839)))
			{
				reader.ejnv();
			}
			else
			{
				ReadEntry(true);
			}
		}
	}

	private void ReadDescriptors()
	{
		// One DocumentReader3 serves every descriptor element in the section.
		DocumentReader3 documentReader = new DocumentReader3();
		while (reader.ejnt(StringTable5.Lookup(-844398268)))
		{
			string text = reader.ejok();
			if (text == null || !(text == StringTable5.Lookup(-844994159)))
			{
				reader.ejnv();
			}
			else
			{
				Descriptor descriptor = documentReader.Read(reader);
				style.fshi(descriptor);
			}
		}
	}

	public IStringTransformer2 GetResolver()
	{
		return resolver;
	}

	public void SetResolver(IStringTransformer2 value)
	{
		resolver = value;
	}

	private PageStyle2 style;

	private TokenReader3 reader;

	/// <summary>
	/// Replacing this through SetResolver before ResolveIdentity changes how imports are
	/// transformed.
	/// </summary>
	private IStringTransformer2 resolver = new DefaultImportResolver();
}
