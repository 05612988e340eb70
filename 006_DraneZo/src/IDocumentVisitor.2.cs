/// <summary>
/// Visitor over document content, extending IPropertyAccessor, with one callback for each content
/// kind: parts, sections, tables, runs, fields, markers, inlines, comments, headers, footers,
/// footnotes, images and styles. Parts and images get separate start and end callbacks. Collections
/// arrive as qtv&lt;object&gt;, and VisitBegin and VisitDone take no arguments.
/// </summary>
internal interface IDocumentVisitor : IPropertyAccessor
{
	void VisitPartStart(ddb part);

	void VisitPartEnd(ddb part);

	void VisitSection(ajx section);

	void VisitTable(bsm table);

	void VisitNode(object node);

	void VisitRun(thr run);

	void VisitObject(object value);

	void VisitChildren(object parent, qtv<object> children);

	void VisitList(qtv<object> items);

	void VisitField(yww field);

	void VisitMarker(kut marker);

	void VisitInline(iti inline);

	void VisitComment(xg comment);

	void VisitStyle(jtc style, object target, bool inherited);

	void VisitBegin();

	void VisitAll(qtv<object> items);

	void VisitNamed(string name, object value);

	void VisitHeader(arj header);

	void VisitFooter(arj footer);

	void VisitFootnote(yer footnote);

	void VisitImage(jxj image);

	void VisitImageEnd(jxj image);

	void VisitStyleValue(jtc style, object value);

	void VisitDone();
}
