/// <summary>
/// Page made of header, footer, body and metadata parts.
/// </summary>
internal interface IPageLayout
{
	IHeaderPart GetHeader();

	IFooterPart GetFooter();

	IBodyPart GetBody();

	IMetaPart GetMeta();
}
