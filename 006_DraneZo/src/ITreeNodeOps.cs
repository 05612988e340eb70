/// <summary>
/// Operates on Checkpoint nodes through external calls. Nodes are created from settings, from an
/// int with settings or text, or as a root, an error built from a layout, two settings and a
/// ParseException, a child, or a clone. Navigation covers owner, next sibling, first child, indexed
/// child and item, and index. Mutation covers appending, inserting after, setting a child or
/// parent, replacing a range, and setting the kind, text, settings pair and flags. Start, end and
/// leaf status are only read.
/// </summary>
internal interface ITreeNodeOps {
Checkpoint Create(ILayoutSettings p0);
Checkpoint GetOwner(Checkpoint p0);
Checkpoint GetNextSibling(Checkpoint p0);
Checkpoint CreateRoot();
Checkpoint CreateError(ITextLayout2 p0, ILayoutSettings p1, ILayoutSettings p2, ParseException p3);
bool IsLeaf(Checkpoint p0);
void AppendChild(Checkpoint p0, Checkpoint p1);
Checkpoint InsertAfter(Checkpoint p0, Checkpoint p1);
Checkpoint Clone(Checkpoint p0);
int GetChildCount(Checkpoint p0);
Checkpoint CreateChild(ILayoutSettings p0, Checkpoint p1);
Checkpoint Create(int p0, ILayoutSettings p1);
Checkpoint Create(int p0, ILayoutSettings p1, string p2);
Checkpoint Create(int p0, string p1);
int GetKind(Checkpoint p0);
void SetKind(Checkpoint p0, int p1);
string GetText(Checkpoint p0);
void SetText(Checkpoint p0, string p1);
ILayoutSettings GetSettings(Checkpoint p0);
void SetSettings(Checkpoint p0, ILayoutSettings p1, ILayoutSettings p2);
int GetStart(Checkpoint p0);
int GetEnd(Checkpoint p0);
Checkpoint GetChild(Checkpoint p0, int p1);
void SetChild(Checkpoint p0, int p1, Checkpoint p2);
Checkpoint GetItem(Checkpoint p0, int p1);
int GetIndex(Checkpoint p0);
Checkpoint GetFirstChild(Checkpoint p0);
void SetParent(Checkpoint p0, Checkpoint p1);
int GetFlags(Checkpoint p0);
void SetFlags(Checkpoint p0, int p1);
void ReplaceRange(Checkpoint p0, int p1, int p2, Checkpoint p3);
}
