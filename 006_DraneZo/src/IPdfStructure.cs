/*
 * PDF structure node offering navigation to its first child, next sibling and parent, each paired
 * with a Has check.
 */
#nullable disable
internal interface IPdfStructure : INodeTree2, MetricKey
{
  int GetElement(
    int p0,
    nto p1);

  void SetRoot(lfl p0);

  afj GetFirstChild();

  bool HasFirstChild();

  afj GetNextSibling();

  bool HasNextSibling();

  afj GetParentNode();

  bool HasParentNode();

  qon GetAttributes();

  qon GetRoleMap();

  qon GetKids();
}
