/*
 * Disposable contract that writes, reads and moves a cursor, and carries an index, depth, offset,
 * active flag, and current and default Settings2 values, all of them settable.
 */
using System;

internal interface ISettingsHolder : IWriter, INodeCursor, IDataReader, System.IDisposable
{
	int GetIndex();

	void SetIndex(int index);

	Settings2 GetOptions();

	void SetOptions(Settings2 options);

	bool IsActive();

	void SetActive(bool active);

	int GetDepth();

	void SetDepth(int depth);

	int GetOffset();

	void SetOffset(int offset);

	Settings2 GetDefaults();

	void SetDefaults(Settings2 defaults);
}
