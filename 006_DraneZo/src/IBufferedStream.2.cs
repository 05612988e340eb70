/*
 * Exposes a MemoryStream, an int offset list and a modified flag that can be read and set.
 */
using System.Collections.Generic;
using System.IO;

internal interface IBufferedStream
{
	MemoryStream GetStream();

	List<int> GetOffsets();

	bool IsModified();

	void SetModified(bool modified);
}
