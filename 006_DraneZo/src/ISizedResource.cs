using System;

/// <summary>
/// Because it extends IDisposable, holders should dispose it when finished.
/// </summary>
internal interface ISizedResource : IElementSet, IDocumentNode2, IDisposable, aaln
{
	int Depth();

	void SetDepth(int value);

	int GetCapacity();

	void Capacity(int value);
}
