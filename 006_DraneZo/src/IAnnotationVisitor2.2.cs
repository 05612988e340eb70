/// <summary>
/// Visitor contract with one method for each of four entry types: link, text, widget and popup.
/// </summary>
internal interface IAnnotationVisitor2
{
	void VisitLink(LinkEntry entry);
	void VisitText(TextEntry entry);
	void VisitWidget(WidgetEntry entry);
	void VisitPopup(PopupEntry entry);
}
