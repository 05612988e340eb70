/// <summary>
/// Tree node contract: parent and index within it, depth and level, indexed child add, insert and
/// remove, with RemoveChild returning a node, detach, plus kind, name, size, text and next-node
/// access.
/// </summary>
internal interface INode
{
int GetDepth();
INode GetParent();
void SetParent(INode parent);
int GetIndex();
void SetIndex(int index);
void Detach();
bool IsLeaf();
int GetKind();
string GetName();
int GetLevel();
int GetChildCount();
INode GetChild(int index);
void AddChild(INode child);
void InsertChild(int index, INode child);
INode RemoveChild(int index);
void SetData(int index, int kind, object data);
int GetWidth();
void SetWidth(int width);
int GetHeight();
void SetHeight(int height);
INode GetNext();
string GetText();
string ToString();
}
