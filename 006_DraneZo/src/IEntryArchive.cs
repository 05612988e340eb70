/*
 * Disposable, enumerable archive of IFontEntry items. Entries are added from a Stream or a byte
 * array with two string arguments, a CompressionLevel2 option can be read and set, and the archive
 * is written out with Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

interface IEntryArchive : IEnumerable<IFontEntry>, IEnumerable, IDisposable
{
	CompressionLevel2 GetEntryOptions();

	void SetEntryOptions(CompressionLevel2 p0);

	IFontEntry AddEntry(string p0, string p1, Stream p2);

	IFontEntry AddEntry(string p0, string p1, byte[] p2);

	void Save(Stream p0);
}
