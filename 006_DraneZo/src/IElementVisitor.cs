/// <summary>
/// Declares one void method per syntax node type, each taking that node alone, so a visitor returns
/// nothing and must keep what it gathers in its own fields. The parameter type decides which method
/// handles a node, so go by the type rather than the method name when tracing a case. The interface
/// sets no order among the calls; traversal order belongs to whoever invokes them. Adding a node
/// type means adding a method here and in every implementing visitor, because the interface has no
/// default bodies.
/// </summary>
internal interface IElementVisitor
{
  void VisitError(VisitableNode6 node);

  void VisitMethod(BinaryNode node);

  void VisitScope(StatementList node);

  void VisitDirective(VisitableNode5 node);

  void VisitComment(VisitableNode3 node);

  void VisitReturn(VisitorPair node);

  void VisitLabel(VisitTarget node);

  void VisitParameter(PayloadNode node);

  void VisitProperty(RequestContext node);

  void VisitEvent(QuadNode node);

  void VisitAttribute(NamedNodeGroup node);

  void VisitConstructor(LinkedNode3 node);

  void VisitField(VisitableWrapper node);

  void VisitClass(GroupNode4 node);

  void VisitDelegate(ScopedNode node);

  void VisitEnum(WrapperNode node);

  void VisitOperator(ContainerNode4 node);

  void VisitTypeParameter(SavedState node);

  void VisitAccessor(NodePair2 node);

  void VisitArgumentList(ItemListState node);

  void VisitUsing(ElementList5 node);

  void VisitExtern(SerializableHolder node);

  void VisitNameReference(PairNode2 node);

  void VisitAttributeList(ArgumentSequence node);

  void VisitArrayType(WrappedNode2 node);

  void VisitIdentifier(AcceptVisitorNode node);

  void VisitIndexer(Node11 node);

  void VisitStringLiteral(NamedItem4 node);

  void VisitDictionary(PropertyMap node);

  void VisitInitializer(ParentNode2 node);

  void VisitObjectCreation(PairNode node);

  void VisitCast(Triple node);

  void VisitReturnType(WrappedNode4 node);

  void VisitPreprocessor(PreprocessorNode node);

  void VisitTrivia(TextPair2 node);

  void VisitNode(ElementBase5 node);
}
