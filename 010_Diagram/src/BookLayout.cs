/// <summary>
/// Six page layouts: single page, one column, or left/right two-column and two-page.
/// </summary>
internal enum BookLayout
{
	SinglePage,
	OneColumn,
	TwoColumnLeft,
	TwoColumnRight,
	TwoPageLeft,
	TwoPageRight
}
