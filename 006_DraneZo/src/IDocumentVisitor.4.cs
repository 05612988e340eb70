/// <summary>
/// Visits a document tree with one callback for each node kind: attributes (specified or default),
/// generators, content types, headers, bindings, operations, expressions, comments, declarations,
/// constants, document types, and input and output directives. Lists, items and children arrive as
/// node lists of objects. Separate VisitEnd and VisitCompleted calls close the visit.
/// </summary>
internal interface IDocumentVisitor : IScriptValueAccessor
{
	void VisitAttribute(AttributeNode attr, bool specifiedMode);

	void VisitDefaultAttribute(AttributeNode attr);

	void VisitGenerator(GeneratorNode gtor);

	void VisitContentType(ContentTypeNode ct);

	void VisitObject(object value);

	void VisitHeader(HeaderNode header);

	void VisitValue(object value);

	void VisitList(object owner, NodeList<object> items);

	void VisitItems(NodeList<object> items);

	void VisitBinding(BindingNode bn);

	void VisitOperation(OperationNode op);

	void VisitExpression(ExpressionNode expression);

	void VisitComment(CommentNode comment);

	void VisitSource(SourceNode source, object value, bool specified);

	void VisitEnd();

	void VisitChildren(NodeList<object> children);

	void VisitParameter(string name, object pm);

	void VisitDeclaration(DeclarationNode d);

	void VisitConstant(DeclarationNode c);

	void VisitDocumentType(DocumentTypeNode dt);

	void VisitInput(DirectiveNode di);

	void VisitOutput(DirectiveNode output);

	void VisitValueSource(SourceNode source, object value);

	void VisitCompleted();
}
