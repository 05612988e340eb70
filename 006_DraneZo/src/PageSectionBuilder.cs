/// <summary>
/// Fills the renderer's hooks. A document part begins with a doctype built from three table
/// strings, and ends with an XML declaration carrying the version and the writer's encoding web
/// name. The writer state is then saved.
/// </summary>
internal sealed class PageSectionBuilder : ReportPageRenderer
{
	protected override void BeginDocumentPart()
	{
		base.GetTextWriter().WriteDocType(StringTable5.Lookup(-844750550), StringTable5.Lookup(-844745495), StringTable5.Lookup(-844745572), null);
	}

	protected override void EndDocumentPart()
	{
		base.GetTextWriter().WriteOperator(ElementKind5.XmlDeclaration).WriteOperand(AttributeKind.Version, StringTable5.Lookup(-844745349)).WriteOperand(AttributeKind.Encoding, string.Format(StringTable5.Lookup(-844745464), base.GetTextWriter().CreateEncoding().WebName)).SaveState();
	}

	protected override string GetXmlNamespace()
	{
		return StringTable5.Lookup(-844745378);
	}
}
