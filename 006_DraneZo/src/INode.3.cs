/// <summary>
/// Tree node with an id, a settable parent, a level, an index, a name, an offset and size, and
/// settable start and end values, plus an owner and text. Children are read by index, appended or
/// replaced. Items are read by index, and ReplaceRange replaces a span with an object.
/// </summary>
internal interface INode {
int GetId();
INode GetParent();
void SetParent(INode p0);
int GetLevel();
void SetLevel(int p0);
void Clear();
bool IsEmpty();
int GetIndex();
string GetName();
int GetOffset();
int GetSize();
INode GetChild(int p0);
void AppendChild(INode p0);
void SetChild(int p0, INode p1);
object GetItem(int p0);
void ReplaceRange(int p0, int p1, object p2);
int GetStart();
void SetStart(int p0);
int GetEnd();
void SetEnd(int p0);
INode GetOwner();
string GetText();
string ToString();
}
