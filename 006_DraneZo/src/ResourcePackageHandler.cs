/*
 * Splits a byte stream into parts on a separator, chooses one main part, and indexes the rest so
 * requests can be answered from memory. The constructor sorts parts into content and nested
 * packages, SelectMainEntry chooses the main part, and RegisterEntries fills entries and Children.
 * Accept serves a request whose Href matches a key here or in any child, depth first, and
 * otherwise passes it to Dispatch. InsertHeaderBlock and FindMatchingKeys work with the generated
 * inline paths that RegisterEntries records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ResourcePackageHandler : BindingHost
{
	/// <summary>
	/// Holds the djvh text of the main entry, set by RegisterEntries.
	/// </summary>
	internal string MainContent;

	internal ArchiveEntry2 MainEntry;

	/// <summary>
	/// Holds only the generated paths of inline entries, in part order; RegisterEntries clears it
	/// before filling it.
	/// </summary>
	private readonly List<string> registeredPaths = new List<string>();

	/// <summary>
	/// Maps keys to entries; the first entry registered under a key keeps it.
	/// </summary>
	private readonly Dictionary<string, ResourceEntry4> entries = new Dictionary<string, ResourceEntry4>();

	internal List<ResourcePackageHandler> Children = new List<ResourcePackageHandler>();

	internal ResourcePackageHandler(Stream stream, byte[] boundary)
	{
		byte[] data = ByteHelpers2.ReadAllBytes(stream);
		// An explicit boundary wins; otherwise one is looked for in the data, and null means the
		// whole stream is a single part.
		byte[] separator = boundary ?? ExtractBoundary(data);
		List<byte[]> parts = new List<byte[]>();
		if (separator != null)
		{
			// fullSeparator is the boundary as given and shortSeparator drops its first byte. The
			// shorter form is tried only if the full one leaves a single part.
			byte[] fullSeparator = new byte[separator.Length];
			byte[] shortSeparator = new byte[separator.Length - 1];
			Array.Copy(separator, 0, fullSeparator, 0, separator.Length);
			Array.Copy(separator, 1, shortSeparator, 0, separator.Length - 1);
			CodePagesEncodingProvider.Instance.GetEncoding(1252);
			parts = ByteHelpers2.SplitBytes(data, fullSeparator, true);
			if (parts.Count == 1)
			{
				parts = ByteHelpers2.SplitBytes(data, shortSeparator, true);
			}
		}
		else
		{
			parts.Add(data);
		}
		List<int> contentIndices = new List<int>();
		List<ArchiveEntry2> candidates = new List<ArchiveEntry2>();
		List<int> nestedIndices = new List<int>();
		// A single part is used as is; with several parts, the first and last pieces are skipped.
		if (parts.Count == 1)
		{
			ArchiveEntry2 entry = new ArchiveEntry2(parts[0]);
			if (entry.eaix.StartsWith(StringDecoder2.GetString(1580375307)))
			{
				candidates.Add(entry);
				contentIndices.Add(0);
			}
			else if (!entry.eaix.Contains(StringDecoder2.GetString(1580375323)))
			{
				contentIndices.Add(0);
			}
		}
		else
		{
			for (int i = 1; i < parts.Count - 1; i++)
			{
				ArchiveEntry2 part = new ArchiveEntry2(parts[i]);
				// Parts that carry a nested package are handled later and are neither content nor
				// candidates.
				if (part.eaje != null)
				{
					nestedIndices.Add(i);
					continue;
				}
				// eajc records the part index so RegisterEntries can skip the chosen main entry.
				part.eajc = i;
				// A part whose eaix starts with the decoded prefix is both a main candidate and
				// content. Any other part is content unless its eaix contains the second decoded
				// marker.
				if (part.eaix.StartsWith(StringDecoder2.GetString(1580375307)))
				{
					candidates.Add(part);
					contentIndices.Add(i);
				}
				else if (!part.eaix.Contains(StringDecoder2.GetString(1580375323)))
				{
					contentIndices.Add(i);
				}
			}
		}
		foreach (int index in nestedIndices)
		{
			// Nested parts are parsed again here. A nested package's main entry also competes,
			// with eajc set to -1 so it can never equal a content index.
			ArchiveEntry2 nested = new ArchiveEntry2(parts[index]);
			if (nested.eaje.MainEntry != null)
			{
				nested.eaje.MainEntry.eajc = -1;
				candidates.Add(nested.eaje.MainEntry);
			}
		}
		// Throws if no candidate qualifies, so every constructed handler has a non-null MainEntry.
		MainEntry = SelectMainEntry(candidates);
		RegisterEntries(parts, contentIndices, nestedIndices, MainEntry);
	}

	internal Dictionary<string, ResourceEntry4> GetEntries()
	{
		return entries;
	}

	internal List<string> GetRegisteredPaths()
	{
		return registeredPaths;
	}

	public override void Accept(RequestContext2 context)
	{
		// Looks up the request's Href in this handler first, then in Children recursively.
		ResourceEntry4 entry = FindEntry(this, context.__n96d0c27ae53213e1587cb07a().aoyh().
			Href);
		if (entry != null)
		{
			RequestContext2 target = context;
			// A found entry is answered with 200 OK, the entry's eajd bytes as content, and a
			// media type taken from its eaix.
			ResponseWrapper response = new ResponseWrapper(System.Net.HttpStatusCode.OK);
			response.SetContent(new ByteContent(entry.eajd));
			response.SetRequest(context.__n96d0c27ae53213e1587cb07a());
			target.__n799fcb03979c9057308ad22b(response);
			context.__nd4c526c222663ad2c8b56b81().GetData().dhng()
				.chdu((MediaType)entry.eaix);
		}
		else
		{
			// Requests with no matching key go to the base Dispatch.
			Dispatch(context);
		}
	}

	/// <summary>
	/// Picks the candidate with the longest djvh text among those IsMainContentCandidate accepts;
	/// the strict comparison keeps the earliest on equal length.
	/// </summary>
	private static ArchiveEntry2 SelectMainEntry(List<ArchiveEntry2> candidates)
	{
		ArchiveEntry2 best = null;
		int bestLength = 0;
		for (int i = 0; i < candidates.Count; i++)
		{
			string text = candidates[i].djvh();
			if (IsMainContentCandidate(text) && text.Length > bestLength)
			{
				bestLength = candidates[i].djvh().Length;
				best = candidates[i];
			}
		}
		if (best == null)
		{
			throw new ApplicationException(StringDecoder2.GetString(1580291191));
		}
		return best;
	}

	/// <summary>
	/// Reads the data as code page 1252, a single-byte encoding, so string indices match byte
	/// offsets. Returns null when the marker, or the terminator after it, is missing.
	/// </summary>
	private static byte[] ExtractBoundary(byte[] data)
	{
		Encoding encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);
		string text = encoding.GetString(data);
		if (!text.Contains(StringDecoder2.GetString(1580291097)))
		{
			return null;
		}
		// Starts 10 characters after where the marker begins. The boundary runs up to the next
		// terminator and gets a decoded prefix before it is converted back to bytes.
		int start = text.IndexOf(StringDecoder2.GetString(1580291097), System.StringComparison.OrdinalIgnoreCase) + 10;
		int end = text.IndexOf(StringDecoder2.GetString(1580700880), start, System.StringComparison.OrdinalIgnoreCase);
		if (end < 0)
		{
			return null;
		}
		string boundary = text.Substring(start, end - start);
		boundary = StringDecoder2.GetString(1580272660) + boundary;
		return encoding.GetBytes(boundary);
	}

	/// <summary>
	/// Accepts text that contains the first marker anywhere, or the second marker starting at index
	/// 0 to 100. For example, the second marker at index 100 passes and at 101 fails.
	/// </summary>
	private static bool IsMainContentCandidate(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		if (text.IndexOf(StringDecoder2.GetString(1580291112), System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			return true;
		}
		if (text.IndexOf(StringDecoder2.GetString(1580291126), System.StringComparison.OrdinalIgnoreCase) < 0)
		{
			return false;
		}
		if (text.IndexOf(StringDecoder2.GetString(1580291126), System.StringComparison.OrdinalIgnoreCase) > 100)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Searches depth first: this handler's own keys, then each child in list order. The first hit
	/// wins, and null means no match anywhere.
	/// </summary>
	private static ResourceEntry4 FindEntry(ResourcePackageHandler handler, string key)
	{
		ResourceEntry4 entry;
		if (handler.entries.TryGetValue(key, out entry))
		{
			return entry;
		}
		foreach (ResourcePackageHandler child in handler.Children)
		{
			ResourceEntry4 found = FindEntry(child, key);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Registers each content part except the main one under up to three keys: eaiw; a decoded
	/// prefix plus eaiz without angle brackets; and, for inline resources, a generated path. Nested
	/// parts become Children.
	/// </summary>
	private void RegisterEntries(List<byte[]> parts, List<int> contentIndices, List<int> nestedIndices, ArchiveEntry2 mainEntry)
	{
		MainContent = mainEntry.djvh();
		registeredPaths.Clear();
		foreach (int index in nestedIndices)
		{
			ResourceEntry4 nested = new ResourceEntry4(parts[index]);
			if (nested.eaje != null)
			{
				Children.Add(nested.eaje);
			}
		}
		foreach (int index in contentIndices)
		{
			// The main part is skipped; main entries from nested packages carry -1 and never
			// match.
			if (index == mainEntry.eajc)
			{
				continue;
			}
			ResourceEntry4 entry = new ResourceEntry4(parts[index]);
			// Parts with no eaiw whose eaix equals the decoded value are dropped entirely.
			if (entry.eaiw == null && entry.eaix == StringDecoder2.GetString(1580375323))
			{
				continue;
			}
			if (!string.IsNullOrEmpty(entry.eaiw))
			{
				AddEntry(entry.eaiw, entry);
			}
			if (!string.IsNullOrEmpty(entry.eaiz))
			{
				string contentId = TrimAngleBrackets(entry.eaiz);
				if (!string.IsNullOrEmpty(contentId))
				{
					string contentKey = StringDecoder2.GetString(1580482931) + contentId;
					AddEntry(contentKey, entry);
				}
			}
			// Only inline resources get a generated path. IsInlineResource requires empty eaiw and
			// eaiz, so these entries have no key yet.
			if (!IsInlineResource(entry))
			{
				continue;
			}
			string fileName = SanitizeFileName(entry.eaja);
			if (string.IsNullOrEmpty(fileName))
			{
				// When there is no usable file name, one is built from a decoded stem, the part
				// index and an extension from GetExtension.
				fileName = StringDecoder2.GetString(1580291274) +
					index.ToString(System.Globalization
					.CultureInfo.InvariantCulture) +
					GetExtension(entry.eaix);
			}
			// The part index in the path keeps paths from different parts distinct even when file
			// names repeat.
			string path = StringDecoder2.GetString(1580291284) +
				index.ToString(System.Globalization
				.CultureInfo.InvariantCulture) +
				StringDecoder2.GetString(1580711127) +
				fileName;
			AddEntry(path, entry);
			registeredPaths.Add(path);
		}
	}

	/// <summary>
	/// Empty keys are ignored, and a duplicate key keeps its first entry.
	/// </summary>
	private void AddEntry(string key, ResourceEntry4 entry)
	{
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		if (!entries.ContainsKey(key))
		{
			entries.Add(key, entry);
		}
	}

	/// <summary>
	/// For example, " &lt;abc&gt; " becomes "abc"; a lone "&lt;" stays as is because both brackets
	/// are required.
	/// </summary>
	private static string TrimAngleBrackets(string value)
	{
		string text = value.Trim();
		if (text.Length >= 2 && text[0] == '<' && text[text.Length - 1] == '>')
		{
			text = text.Substring(1, text.Length - 2);
		}
		return text.Trim();
	}

	/// <summary>
	/// True only when eaix starts with the decoded prefix (ignoring case), eaiw and eaiz are both
	/// empty, and eajj for the decoded name equals the decoded value, ignoring case.
	/// </summary>
	private static bool IsInlineResource(ResourceEntry4 entry)
	{
		if (entry == null || string.IsNullOrEmpty(entry.eaix) || !entry.eaix.StartsWith(StringDecoder2.GetString(1580291321),
			System.StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}
		if (!string.IsNullOrEmpty(entry.eaiw) || !string.IsNullOrEmpty(entry.eaiz))
		{
			return false;
		}
		return string.Equals(entry.eajj(StringDecoder2.GetString(1580291212)), StringDecoder2.GetString(1580291222), System.StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// The substring tests run in order and the first match decides; null, empty or unmatched input
	/// gets the same default.
	/// </summary>
	private static string GetExtension(string contentType)
	{
		if (string.IsNullOrEmpty(contentType))
		{
			return StringDecoder2.GetString(1580326368);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580697476), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580695761);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580697593), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580695772);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580697497), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580695807);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580697491), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580695786);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580339405), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580284565);
		}
		if (contentType.IndexOf(StringDecoder2.GetString(1580697587), System.StringComparison
			.OrdinalIgnoreCase) >= 0)
		{
			return StringDecoder2.GetString(1580671059);
		}
		return StringDecoder2.GetString(1580326368);
	}

	/// <summary>
	/// Replaces every character the current platform forbids in file names with '_'; null or empty
	/// input is returned unchanged.
	/// </summary>
	private static string SanitizeFileName(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return name;
		}
		char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
		foreach (char oldChar in invalidFileNameChars)
		{
			name = name.Replace(oldChar, '_');
		}
		return name;
	}

	/// <summary>
	/// Returns the document unchanged when it or paths is empty. Otherwise it builds a block of
	/// decoded lines, with one three-line group per path. The block goes just before the last
	/// case-insensitive occurrence of a marker, or at the end if the marker is missing.
	/// </summary>
	internal static string InsertHeaderBlock(string document, List<string> paths)
	{
		if (string.IsNullOrEmpty(document) || paths == null || paths.Count == 0)
		{
			return document;
		}
		StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580291233));
		stringBuilder.AppendLine();
		stringBuilder.AppendLine(StringDecoder2.GetString(1580291253));
		stringBuilder.AppendLine(StringDecoder2.GetString(1580291923));
		foreach (string path in paths)
		{
			// Four replacements run in sequence on each path before it is embedded.
			string escaped = path.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167)).Replace(StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1580633887)).Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155)).Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580669172));
			stringBuilder.AppendLine(StringDecoder2.GetString(1580291886));
			stringBuilder.AppendLine(StringDecoder2.GetString(1580292050) + escaped + StringDecoder2.GetString(1580291973));
			stringBuilder.AppendLine(StringDecoder2.GetString(1580695443));
		}
		stringBuilder.AppendLine(StringDecoder2.GetString(1580695443));
		int position = document.LastIndexOf(StringDecoder2.GetString(1580291998), System.StringComparison.OrdinalIgnoreCase);
		if (position >= 0)
		{
			return document.Insert(position, stringBuilder.ToString());
		}
		return document + stringBuilder.ToString();
	}

	/// <summary>
	/// Both arguments must be non-null. Returns the allowed keys and logs an error naming each
	/// rejected key.
	/// </summary>
	internal List<string> FindMatchingKeys(NameFilter2 filter, LogSinkBase log)
	{
		if (filter == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580292012));
		}
		if (log == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580292001));
		}
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, ResourceEntry4> item in entries)
		{
			if (IsKeyAllowed(item.Key, filter))
			{
				list.Add(item.Key);
			}
			else
			{
				log.Error(StringDecoder2.GetString(1580292026), item.Key);
			}
		}
		return list;
	}

	/// <summary>
	/// A decoded fixed key and the main entry's eaiw always pass, and so does any key without the
	/// generated-path prefix used in RegisterEntries. The filter therefore decides only the
	/// generated inline paths.
	/// </summary>
	private bool IsKeyAllowed(string key, NameFilter2 filter)
	{
		if (key == null)
		{
			return false;
		}
		if (key == StringDecoder2.GetString(1580291692) || key == MainEntry.eaiw)
		{
			return true;
		}
		return !key.StartsWith(StringDecoder2.GetString(1580291284), System.StringComparison.OrdinalIgnoreCase) ||
			filter.IsAllowed(key);
	}
}
