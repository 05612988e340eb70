/*
 * Holds an attachable FontProgram, a lock flag, and an int-keyed table of lrx values.
 */
using System.Collections.Generic;

internal interface IAttachmentStore
{
	bool IsAttached();

	void Attach(FontProgram program, bool shared);

	void Detach();

	Dictionary<int, lrx> GetTable();

	bool IsLocked();

	void SetLocked(bool locked);
}
