/*
 * Visitor with one Visit overload per node class, eleven in all. The overload is chosen from the
 * argument's static type at compile time.
 */
using System.Security.Cryptography;
using DraneZo;
using DraneZo.Facades;

internal interface IVisitor
{
  void Visit(RootNode node);

  void Visit(BranchNode node);

  void Visit(LeafNode node);

  void Visit(TextNode node);

  void Visit(ImageNode node);

  void Visit(ShapeNode node);

  void Visit(GroupNode node);

  void Visit(LinkNode node);

  void Visit(FieldNode node);

  void Visit(NoteNode node);

  void Visit(MarkNode node);
}
