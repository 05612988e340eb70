/*
 * A collection of mutable nodes that can be addressed three ways: by a pair of ints, by an fnx
 * reference, or by the node itself. It also keeps per-node modified flags and whole-collection
 * loaded, read-only and compressed flags. Layers, a free list, release of references and
 * compaction are handled here too.
 */
using DraneZo;
using DraneZo.Forms;

internal interface IDocumentCollection
{
	IStyleSheetRegistry GetStyleSheets();

	nyh GetPages();

	void Add(IMutableNode p0);

	IMutableNode Import(IMutableNode p0);

	void Insert(IMutableNode p0, int p1);

	void Remove(IMutableNode p0);

	void Add(ILayerCollection p0);

	void Clear();

	IMutableNode GetItem(int p0, int p1);

	IMutableNode GetItem(int p0, int p1, bool p2);

	ILayerCollection GetLayer(int p0);

	void Flush();

	void RemoveAt(int p0);

	bool Contains(IMutableNode p0);

	int GetCount();

	int GetLayerCount();

	void Update();

	Document GetDocument();

	int GetItemCount(int p0);

	fnx GetReference(int p0, int p1);

	fnx GetReference(IMutableNode p0);

	IMutableNode GetItem(fnx p0);

	void Insert(int p0, int p1, int p2);

	void Remove(fnx p0);

	bool IsModified(IMutableNode p0);

	void SetModified(IMutableNode p0, bool p1);

	fnx[] GetReferences();

	bool IsLoaded();

	void SetLoaded(bool p0);

	bool IsReadOnly();

	void SetReadOnly(bool p0);

	bool IsCompressed();

	void SetCompressed(bool p0);

	nyh GetFreeList();

	void Release(fnx p0);

	void Compact();

	IPdfNode GetNode(int p0, int p1);

	void SetNode(int p0, int p1, IPdfNode p2);
}
