/// <summary>
/// Visitor with one Visit overload per node type. C# picks the overload from the static type of the
/// argument, so a node must be passed as its concrete type to reach its own handler. Adding a node
/// type means adding an overload here and in every class that implements this interface.
/// </summary>
internal interface IVisitor6
{
  void Visit(fad node);
  void Visit(yac node);
  void Visit(nym node);
  void Visit(tzf node);
  void Visit(nld node);
  void Visit(zry node);
  void Visit(byb node);
  void Visit(ogw node);
  void Visit(ecb node);
  void Visit(tta node);
  void Visit(beu node);
  void Visit(mgh node);
  void Visit(hib node);
  void Visit(tsa node);
  void Visit(kxk node);
  void Visit(aaz node);
  void Visit(kgo node);
  void Visit(awv node);
  void Visit(oeh node);
  void Visit(owf node);
  void Visit(vp node);
  void Visit(neo node);
  void Visit(bmj node);
  void Visit(ivy node);
  void Visit(kqu node);
  void Visit(aask node);
  void Visit(xvr node);
  void Visit(reu node);
  void Visit(nyl node);
  void Visit(yvn node);
  void Visit(rkm node);
  void Visit(gjn node);
  void Visit(ndc node);
  void Visit(jeo node);
  void Visit(mzx node);
  void Visit(Metadata node);
}
