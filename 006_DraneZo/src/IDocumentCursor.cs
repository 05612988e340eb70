/// <summary>
/// Contract for a cursor over a document's IChannelState items: insert, append, remove, clear and
/// slice them, with an inclusive flag on one slice form, move by index through select, reset and
/// collapse, and map indices to offsets. It also resolves RecordHeader6 nodes from index ranges or
/// states and slices by header. Empty, read-only and collapsed each have a get and set pair, and a
/// child can be read or written by row and column.
/// </summary>
internal interface IDocumentCursor
{
FontResolverBase GetSelection();
QirHashSet GetRange();
void Insert(IChannelState state);
IChannelState Append(IChannelState state);
void InsertAt(IChannelState state, int index);
void Remove4(IChannelState state);
void Insert(IIndexedCollection2 collection);
void Clear();
IChannelState Slice(int start, int end);
IChannelState SliceWithFlag(int start, int end, bool inclusive);
IIndexedCollection2 GetItem(int index);
void Reset();
void Select(int index);
bool Contains4(IChannelState state);
int GetStart();
int GetEnd();
void Collapse();
DraneZo.Document GetDocument();
int GetOffset(int index);
RecordHeader6 GetNode(int start, int end);
RecordHeader6 GetNode(IChannelState state);
IChannelState Slice(RecordHeader6 header);
void InsertAt(int index, int start, int end);
void Remove5(RecordHeader6 header);
bool IsEqual(IChannelState state);
void Expand(IChannelState state, bool forward);
RecordHeader6[] GetNodes();
bool IsEmpty();
void SetEmpty(bool empty);
bool IsReadOnly();
void SetReadOnly(bool readOnly);
bool IsCollapsed();
void SetCollapsed(bool collapsed);
QirHashSet GetParentRange();
void Attach(RecordHeader6 header);
void Normalize();
IStreamObject GetChild(int row, int column);
void SetChild(int row, int column, IStreamObject child);
}
