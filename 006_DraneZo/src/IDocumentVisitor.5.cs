using System.Linq.Expressions;
using System.Xml.XPath;

/// <summary>
/// Visitor contract for walking a document tree. It has callbacks for nodes, text, attributes,
/// styles, tables, images, links, fields, comments and sections, plus begin and end calls.
/// </summary>
internal interface IDocumentVisitor : IConfigReader
{
	void VisitNode(NodeElement node, bool deep);
	void VisitElement(NodeElement node);
	void VisitText(TextRun text);
	void VisitAttribute(AttributeNode attribute);
	void VisitObject(object value);
	void VisitStyle(StyleNode style);
	void VisitValue(object value);
	void VisitList(object value, IDescriptionWriter<object> writer);
	void VisitSequence(IDescriptionWriter<object> writer);
	void VisitBlock(ContentBlock block);
	void VisitTable(IItem item);
	void VisitImage(Canvas2 canvas);
	void VisitLink(Marker marker);
	void VisitField(Cell2 cell, object value, bool flag);
	void VisitEnd();
	void VisitMap(IDescriptionWriter<object> writer);
	void VisitNamed(string name, object value);
	/// <summary>
	/// VisitBegin and VisitEndElement both take a Lane, and VisitSection and VisitSectionEnd both
	/// take a Segment, so a caller can match each start with its end.
	/// </summary>
	void VisitBegin(Lane lane);
	void VisitEndElement(Lane lane);
	void VisitComment(CommentNode comment);
	void VisitSection(Segment segment);
	void VisitSectionEnd(Segment segment);
	void VisitFieldValue(Cell2 cell, object value);
	void VisitReset();
}
