/*
 * Disposable collector over dqz, zrs and aez with settable position and index and bulk adding of
 * IDocumentPart items.
 */
using System;
using System.Collections.Generic;

internal interface IPartCollector : dqz, zrs, IDisposable, aez
{
	int GetPosition();

	void SetPosition(int position);

	void AddParts(IEnumerable<IDocumentPart> parts);

	int GetIndex();

	void SetIndex(int index);
}
