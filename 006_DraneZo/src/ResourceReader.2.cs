/*
 * Opens named entries through an IStreamOpener given at construction and remembers a source name
 * and its stem. All four factories open the same embedded resource container and differ only in
 * the entry and source names they pass. OpenStream falls back to the source name and supplies a
 * default extension. Dispose releases the opener.
 */
using System;
using System.IO;

internal class ResourceReader : IDisposable
{
	internal sealed class AlternatingLineReader : StreamReader
	{
		/// <summary>
		/// ReadLine flips this flag first: the first call returns a fixed string, the next returns
		/// null, and the cycle repeats; the empty MemoryStream is never read.
		/// </summary>
		private bool toggle = true;

		internal AlternatingLineReader()
			: base(new MemoryStream())
		{
		}

		public override string ReadLine()
		{
			toggle = !toggle;
			if (!toggle)
			{
				return StringTable5.Lookup(-843633341);
			}
			return null;
		}
	}

	private IStreamOpener storage;

	private string sourceName;

	private string fileStem;

	public ResourceReader(IStreamOpener storage, string srcName)
	{
		this.storage = storage;
		sourceName = srcName;
		// Computed once here, so the stem always reflects the constructor's name.
		fileStem = Path.GetFileNameWithoutExtension(sourceName);
	}

	internal static ResourceReader CreateDefault()
	{
		return new ResourceReader(new EmbeddedFileProvider(PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-843633322), StringTable5.Lookup(-843645640), ScopeState.ExecutingAssembly), StringTable5.Lookup(-843633291)), StringTable5.Lookup(-845029110));
	}

	internal static ResourceReader CreateFallback()
	{
		return new ResourceReader(new EmbeddedFileProvider(PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-843633322), StringTable5.Lookup(-843645640), ScopeState.ExecutingAssembly), StringTable5.Lookup(-843633402)), StringTable5.Lookup(-845029110));
	}

	public static ResourceReader CreateEmbedded()
	{
		return new ResourceReader(new EmbeddedFileProvider(PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-843633322), StringTable5.Lookup(-843645640), ScopeState.ExecutingAssembly), StringTable5.Lookup(-843633402)), StringTable5.Lookup(-843633402));
	}

	public static ResourceReader CreateRoot()
	{
		return new ResourceReader(new EmbeddedFileProvider(PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-843633322), StringTable5.Lookup(-843645640), ScopeState.ExecutingAssembly), StringTable5.Lookup(-843633386)), StringTable5.Lookup(-843633386));
	}

	internal string SourcePath()
	{
		return sourceName;
	}

	internal string FileStem()
	{
		return fileStem;
	}

	internal virtual Stream OpenStream(string alternativeSrcName)
	{
		// A null name means the reader's own source path; a name with no extension gets a fixed
		// extension appended.
		string target = ((alternativeSrcName != null) ? alternativeSrcName : SourcePath());
		if (Path.GetExtension(target) == string.Empty)
		{
			target += StringTable5.Lookup(-843635315);
		}
		return OpenEntry(target, true).GetStream();
	}

	internal StreamReader OpenReader(string name)
	{
		// Unlike OpenStream, no extension is added here; a null stream yields a null reader.
		Stream stream = OpenEntry(name, true).GetStream();
		if (stream != null)
		{
			return new StreamReader(stream);
		}
		return null;
	}

	internal ArchiveEntry OpenEntry(string name, bool mandatory)
	{
		return storage.Open(name, mandatory);
	}

	public void Dispose()
	{
		// Disposing the reader disposes the shared opener, so entries opened from it should not be
		// used afterwards.
		storage.Dispose();
	}
}
