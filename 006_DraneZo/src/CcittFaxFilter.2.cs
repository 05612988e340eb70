/*
 * Decodes CCITT fax-compressed data into a readable stream. FilterToStream reads the decode
 * parameters from the first element of parameters, resolves them against length, and builds a
 * CcittDecoder that it wraps in a 4096-byte BufferedStream. Filter rewinds both streams, copies
 * that decoded stream into output and disposes it. CanFilter reports the static IsEnabled switch,
 * which all instances share.
 */
using System;
using System.IO;

internal sealed class CcittFaxFilter : IStreamFilter, IStreamFilter2
{
	internal static bool IsEnabled = true;

	[System.Runtime.CompilerServices.SpecialName]
	public EncryptionMode GetParameters()
	{
		return EncryptionMode.CcittFax;
	}

	public void Filter(Stream input, Stream output, int length, params object[] parameters)
	{
		try
		{
			// Both streams must support seeking, since each is rewound before decoding.
			input.Seek(0L, SeekOrigin.Begin);
			output.Seek(0L, SeekOrigin.Begin);
			Stream decoded = FilterToStream(input, length, parameters);
			try
			{
				// Decoded bytes are copied in 4096-byte chunks until Read returns 0.
				byte[] buffer = new byte[4096];
				int read;
				while ((read = decoded.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, read);
				}
			}
			finally
			{
				if (decoded != null)
				{
					((IDisposable)decoded).Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			// Every failure, out-of-memory included, is passed on to the caller, so a partly
			// written or empty output is never returned silently.
			if (ex is OutOfMemoryException)
			{
				throw;
			}
			throw;
		}
	}

	public Stream FilterToStream(Stream input, int length, params object[] parameters)
	{
		input.Seek(0L, SeekOrigin.Begin);
		// A null or empty parameter array is rejected before anything is read.
		if (parameters == null || parameters.Length < 1)
		{
			throw new ArgumentNullException(StringTable2.GetString(937276575));
		}
		input.Seek(0L, SeekOrigin.Begin);
		INamedObjectCollection decodeParms = parameters[0] as INamedObjectCollection;
		// The first parameter must be a named collection of decode settings.
		if (decodeParms == null)
		{
			throw new ArgumentException(StringTable2.GetString(936669365));
		}
		// These are the defaults used when the resolved settings lack the matching key: k 0, 1728
		// columns, 0 rows, end-of-block on, and the other flags off.
		int k = 0;
		bool endOfLine = false;
		bool encodedByteAlign = false;
		int columns = 1728;
		int rows = 0;
		bool endOfBlock = true;
		bool blackIs1 = false;
		decodeParms.GetObject(StringTable2.GetString(936648897)).GetSource().ToInt32();
		decodeParms.GetObject(StringTable2.GetString(936656417)).GetSource().ToInt32();
		// Every lookup after this one reads from the resolved collection, not from decodeParms.
		INamedObjectCollection resolved = DecodeParmsResolver.Resolve(decodeParms, length);
		if (resolved.ContainsKey(StringTable2.GetString(936798978)))
		{
			k = resolved.GetObject(StringTable2.GetString(936798978)).GetSource().ToInt32();
		}
		if (resolved.ContainsKey(StringTable2.GetString(937191029)))
		{
			endOfLine = resolved.GetObject(StringTable2.GetString(937191029)).GetRect().ToBoolean();
		}
		if (resolved.ContainsKey(StringTable2.GetString(937190932)))
		{
			encodedByteAlign = resolved.GetObject(StringTable2.GetString(937190932)).GetRect().ToBoolean();
		}
		if (resolved.ContainsKey(StringTable2.GetString(937190276)))
		{
			columns = resolved.GetObject(StringTable2.GetString(937190276)).GetSource().ToInt32();
		}
		if (resolved.ContainsKey(StringTable2.GetString(936656800)))
		{
			rows = resolved.GetObject(StringTable2.GetString(936656800)).GetSource().ToInt32();
		}
		if (resolved.ContainsKey(StringTable2.GetString(937190917)))
		{
			endOfBlock = resolved.GetObject(StringTable2.GetString(937190917)).GetRect().ToBoolean();
		}
		if (resolved.ContainsKey(StringTable2.GetString(937190294)))
		{
			blackIs1 = resolved.GetObject(StringTable2.GetString(937190294)).GetRect().ToBoolean();
		}
		CcittDecoder decoder = new CcittDecoder(input, k, endOfLine, encodedByteAlign, columns, rows, endOfBlock, blackIs1);
		// The decoder is initialized before it is wrapped, so the first buffered read finds it
		// ready.
		decoder.Initialize();
		// The caller owns the returned stream; Filter disposes it after copying.
		return new BufferedStream(decoder, 4096);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanFilter()
	{
		return IsEnabled;
	}
}
