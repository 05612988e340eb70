/*
 * Keeps a collection of ContentFile entries plus a root ResourceTable2 for the path "/". Each
 * entry has its own index table. AddEntry stores an entry and registers a key for it in the
 * parent's index, or in the root table when there is no parent. TryResolve and Resolve look a key
 * up in that same table and combine the descriptor's category with the parent's path to find the
 * target entry. ResolveEntries fills the tables from "Resources" entries. MakeRelativePath and
 * CombinePath convert between absolute and relative paths.
 */
using System;
using System.IO;
using System.Text;

internal abstract class FileTree
{
	private readonly ResourceTable2 rootStore = new ResourceTable2("/");
	private readonly RoxCollection entries = new RoxCollection();

	protected FileTree()
	{
	}

	internal void ResolveEntries()
	{
		foreach (ContentFile file in entries)
		{
			// Only entries whose extension is "Resources" carry index data; all others are
			// skipped.
			if (!(file.GetExtension() == "Resources"))
			{
				continue;
			}

			// Two namespace prefixes are removed from the source path to give the owner's path.
			// The path "/" feeds the root table; any other path must name an existing entry, or
			// GetEntry throws.
			string name = file.GetSourcePath().Replace("{http://www.iso.org/pdf2/ssn}", string.Empty).Replace("{http://www.iso.org/pdf/ssn}", string.Empty);
			if (name == "/")
			{
				LoadIndex(file, rootStore);
			}
			else
			{
				LoadIndex(file, GetEntry(name).GetIndex());
			}
		}
	}

	private static void LoadIndex(ContentFile file, ResourceTable2 resourceDictionary)
	{
		XmlReaderWrapper reader = new XmlReaderWrapper(file.GetContentStream());
		// Each matched element is read in turn. Page elements have their attributes collected, and
		// any other element is skipped to its end.
		while (reader.SeekElement(StringDecoder2.GetString(1580466145)))
		{
			if (reader.GetLocalName() == "Page")
			{
				string name;
				string left = null;
				string width = null;
				string top = null;
				// Attributes that are absent stay null, and flag stays false. Flag becomes true
				// only when the height attribute equals one fixed string.
				bool flag = false;
				while (reader.HasNamespacedAttribute())
				{
					name = reader.GetLocalName();
					if (name == "left")
					{
						left = reader.GetValue();
					}
					else if (name == "width")
					{
						width = reader.GetValue();
					}
					else if (name == "top")
					{
						top = reader.GetValue();
					}
					else if (name == "height")
					{
						flag = reader.GetValue() == StringDecoder2.GetString(1580466128);
					}
				}

				resourceDictionary.Register(left, width, top, flag);
			}
			else
			{
				reader.SkipUntilEnd();
			}
		}
	}

	public RoxCollection GetEntries()
	{
		return entries;
	}

	public ResourceTable2 GetRootStore()
	{
		return rootStore;
	}

	public ContentFile FindEntry(string name)
	{
		return entries[name];
	}

	/// <summary>
	/// Unlike FindEntry, this method turns a missing entry into an InvalidOperationException that
	/// names the missing path.
	/// </summary>
	public ContentFile GetEntry(string name)
	{
		ContentFile file = FindEntry(name);
		if (file != null)
		{
			return file;
		}

		throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580466061), name));
	}

	/// <summary>
	/// A null parent means the root table with the base path "/". An unknown key returns null, but
	/// a known key whose combined path has no entry throws from GetEntry.
	/// </summary>
	public ContentFile TryResolve(ContentFile parent, string name)
	{
		ResourceTable2 table;
		string text;
		if (parent == null)
		{
			table = rootStore;
			text = "/";
		}
		else
		{
			table = parent.GetIndex();
			text = parent.GetSourcePath();
		}

		ResourceDescriptor2 descriptor = table.FindByKey(name);
		if (descriptor != null)
		{
			return GetEntry(CombinePath(text, descriptor.GetCategory()));
		}

		return null;
	}

	public ContentFile Resolve(ContentFile parent, string name)
	{
		ContentFile file = TryResolve(parent, name);
		if (file == null)
		{
			throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580466067), name));
		}

		return file;
	}

	public ContentFile AddEntry(
		ContentFile parent,
		string name,
		string xmlTag,
		string xmlReferenceName)
	{
		string xmlReferenceValue;
		return AddEntry(parent, name, xmlTag, xmlReferenceName, out xmlReferenceValue);
	}

	public ContentFile AddEntry(
		ContentFile parent,
		string name,
		string xmlTag,
		string xmlReferenceName,
		out string xmlReferenceValue)
	{
		if (parent != null)
		{
			// The name is made absolute against the parent's path before the entry is built, so
			// the entry and its index key both use the full path.
			name = CombinePath(parent.GetSourcePath(), name);
		}

		ContentFile value = new ContentFile(name, xmlTag);
		entries.Add(value);
		ResourceTable2 dictionary = parent != null ? parent.GetIndex() : rootStore;
		xmlReferenceValue = dictionary.ResolveKey(xmlReferenceName, value.GetSourcePath(), false);
		return value;
	}

	public virtual void OnReadStream(Stream outputStream)
	{
	}

	/// <summary>
	/// Walks both strings to their first differing character, remembering the last '/' seen. It
	/// then adds "../" for each '/' left in the referencing path. Example: "/a/b/c.xml" and
	/// "/a/d/e.xml" split after "/a/" (num3 = 3); "b/c.xml" holds one '/', so the result is
	/// "../d/e.xml". A referenced path that is not absolute comes back unchanged.
	/// </summary>
	public static string MakeRelativePath(string referencingUri, string referencedUri)
	{
		if (!referencedUri.StartsWith("/"))
		{
			return referencedUri;
		}

		int num = 0;
		int num2 = Math.Min(referencingUri.Length, referencedUri.Length);
		for (int i = 0; i < num2; i++)
		{
			if (referencingUri[i] == '/')
			{
				num = i;
			}

			if (referencingUri[i] != referencedUri[i])
			{
				break;
			}
		}

		int num3 = num + 1;
		StringBuilder stringBuilder = new StringBuilder();
		for (int j = num3; j < referencingUri.Length; j++)
		{
			if (referencingUri[j] == '/')
			{
				stringBuilder.Append("../");
			}
		}

		stringBuilder.Append(referencedUri, num3, referencedUri.Length - num3);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Starts from the referencing file's folder and steps up one level for each "../" segment.
	/// Example: "/a/b/c.xml" with "../d/e.xml" starts at "/a/b/", climbs to "/a/", then appends
	/// "d/e.xml" to give "/a/d/e.xml". An absolute referenced path is returned as is, and a match
	/// for "uuid:" gives an empty string.
	/// </summary>
	public static string CombinePath(string referencingUri, string referencedUri)
	{
		if (referencedUri.StartsWith("/"))
		{
			return referencedUri;
		}

		if (DataHelpers.EqualsText(referencedUri, "uuid:"))
		{
			return string.Empty;
		}

		string text = GetParentPath(referencingUri);
		int num = 0;
		while (true)
		{
			int num2 = referencedUri.IndexOf("../", num);
			if (num2 < num)
			{
				break;
			}

			if (num2 > num)
			{
				text += referencedUri.Substring(num, num2 - num);
			}

			text = GetParentPath(text);
			num = num2 + 3;
		}

		text += referencedUri.Substring(num, referencedUri.Length - num);
		return text;
	}

	/// <summary>
	/// Cuts after the last '/' that is not the final character, so "/a/b.xml" gives "/a/" and "/a/"
	/// gives "/". Text-less input and "/" come back unchanged; a string with no such slash gives an
	/// empty string.
	/// </summary>
	private static string GetParentPath(string uri)
	{
		if (!DataHelpers.HasText(uri))
		{
			return uri;
		}

		if (uri == "/")
		{
			return uri;
		}

		int num = uri.Length - 1;
		for (int i = num; i >= 0; i--)
		{
			if (uri[i] == '/' && i < num)
			{
				return uri.Substring(0, i + 1);
			}
		}

		return string.Empty;
	}
}
