/*
 * Exposes a MemoryStream, a list of integer indexes and a settable dirty flag.
 */
using System.Collections.Generic;
using System.IO;

internal interface IByteSink
{
	MemoryStream GetMemoryStream();

	List<int> GetIndexList();

	bool IsDirty();

	void SetDirty(bool dirty);
}
