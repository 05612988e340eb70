/*
 * Document-bound element list: it adds, inserts, removes and finds IContentElement items and
 * views, finds elements by x and y position or by ContentRole, and counts both items and levels.
 * It also keeps expanded state per parent, a selection, a style per x and y pair, and locked,
 * dirty and suspended flags, each with a getter and a setter. Its resource registry, layer index
 * lookup by z and owning DraneZo.Document are exposed as well.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

#pragma warning disable
// ReSharper disable All
internal interface IElementList
{
    IResourceRegistry GetResourceRegistry();
    ObjectCollection GetElements();
    void Add(IContentElement obj);
    IContentElement FindContainer(IContentElement container);
    void Insert(IContentElement parent, int pos);
    void Remove(IContentElement obj);
    void Add(ICollectionView obj);
    void Clear();
    IContentElement FindAt(int x, int y);
    IContentElement FindAt(int x, int y, bool ignoreRect);
    ICollectionView GetView(int x);
    void Refresh();
    void RemoveAt(int i);
    bool Contains(IContentElement obj);
    int GetCount();
    int GetLevelCount();
    void Invalidate();
    DraneZo.Document GetDocument();
    int GetLayerIndex(int z);
    ContentRole GetRole(int x, int y);
    ContentRole GetRole(IContentElement obj);
    IContentElement FindAt(ContentRole fa);
    void Insert(int parent, int pos, int count);
    void Remove(ContentRole fa);
    bool IsExpanded(IContentElement parent);
    void SetExpanded(IContentElement parent, bool v);
    ContentRole[] GetRoles();
    bool IsLocked();
    void SetLocked(bool v);
    bool IsDirty();
    void SetDirty(bool v);
    bool IsSuspended();
    void SetSuspended(bool v);
    ObjectCollection GetSelection();
    void Select(ContentRole fa);
    void ClearSelection();
    IStyleContext2 GetStyle(int x, int y);
    void SetStyle(int x, int y, IStyleContext2 pm);
}
