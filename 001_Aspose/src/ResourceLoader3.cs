/*
 * Loads data for the library: byte arrays and streams from manifest resources named by table
 * strings, entries from zip archives stored as resources, and remote content over a web request.
 * The manifest lookups return null when a resource is missing, while the download returns null on
 * any failure.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

internal sealed class ResourceLoader3
{
	internal static byte[] ReadEmbeddedBytes()
	{
		using Stream data = PlatformProbe.OpenManifestResource(StringTable.xjd(-301236986));
		return StreamUtilities.ReadStreamBytes(data, false);
	}

	internal static Stream OpenEmbeddedStream()
	{
		return GetManifestStream(StringTable.xjd(-301236891));
	}

	/// <summary>
	/// Opens a zip resource and reads the two named entries; a null name leaves its slot null in
	/// the two-element result.
	/// </summary>
	internal static byte[][] DecryptBytePair(string firstName, string secondName)
	{
		using Stream data = GetManifestStream(StringTable.xjd(-301236925));
		using ZipArchive archive = ZipArchive.Open(data);
		byte[][] array = new byte[2][];
		if (firstName != null)
		{
			array[0] = PackageEntryHelper.ReadEntryBytesByName(archive, firstName, false);
		}
		if (secondName != null)
		{
			array[1] = PackageEntryHelper.ReadEntryBytesByName(archive, secondName, false);
		}
		return array;
	}

	internal static byte[] ReadManifestBytes()
	{
		return StreamUtilities.ReadStreamBytes(GetManifestStream(StringTable.xjd(-301239648)), true);
	}

	internal static byte[] ReadSecondaryBytes()
	{
		return StreamUtilities.ReadStreamBytes(GetManifestStream(StringTable.xjd(-301239673)), true);
	}

	internal static byte[] ReadStreamBytes()
	{
		using Stream data = PlatformProbe.OpenManifestResource(StringTable.xjd(-301239583));
		return StreamUtilities.ReadStreamBytes(data, false);
	}

	internal static byte[] ReadTertiaryBytes()
	{
		using Stream data = PlatformProbe.OpenManifestResource(StringTable.xjd(-301239611));
		return StreamUtilities.ReadStreamBytes(data, false);
	}

	internal static byte[] ReadFinalBytes()
	{
		return StreamUtilities.ReadStreamBytes(GetManifestStream(StringTable.xjd(-301239791)), true);
	}

	/// <summary>
	/// Opens a zip resource and returns the bytes of the named entry.
	/// </summary>
	internal static byte[] DecryptEmbeddedBytes(string entryName)
	{
		using ZipArchive archive = ZipArchive.Open(PlatformProbe.OpenManifestResource(StringTable.xjd(-301239719)));
		return PackageEntryHelper.ReadEntryBytesByName(archive, entryName, false);
	}

	/// <summary>
	/// GetManifestResourceStream returns null when no resource has the name; OpenManifestStream
	/// does the same lookup for public callers.
	/// </summary>
	internal static Stream GetManifestStream(string name)
	{
		return Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
	}

	public static Stream OpenManifestStream(string name)
	{
		return Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
	}

	/// <summary>
	/// Downloads the whole response into a memory stream rewound to position 0, or returns null if
	/// anything fails.
	/// </summary>
	internal static Stream DownloadStream(string url)
	{
		try
		{
			// Only the first five characters, lowercased, are compared with a table string; a URL
			// shorter than five characters throws here and the catch turns that into null.
			if (url.Substring(0, 5).ToLower() == StringTable.xjd(-301239740))
			{
				// Unless the process uses the system default, SSL 3 is removed and TLS 1.2 is
				// added to the process-wide protocol setting, which affects every later request in
				// the process.
				if (ServicePointManager.SecurityProtocol != SecurityProtocolType.SystemDefault)
				{
					ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Ssl3;
					ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
				}
			}
			using WebResponse webResponse = WebRequest.Create(url).GetResponse();
			MemoryStream memoryStream = new MemoryStream();
			using (Stream responseStream = webResponse.GetResponseStream())
			{
				StreamUtilities.CopyStream(responseStream, memoryStream);
			}
			memoryStream.Position = 0L;
			return memoryStream;
		}
		catch
		{
		}
		return null;
	}
}
