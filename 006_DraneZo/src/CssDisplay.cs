/// <summary>
/// CSS display values stored as a byte, numbered from zero in order, so Inline is 0 and None is 24.
/// </summary>
internal enum CssDisplay : byte
{
	Inline,
	Block,
	ListItem,
	Compact,
	InlineBlock,
	Table,
	InlineTable,
	TableRowGroup,
	TableHeaderGroup,
	TableFooterGroup,
	TableRow,
	TableColumnGroup,
	TableColumn,
	TableCell,
	TableCaption,
	Box,
	InlineBox,
	Flex,
	WebKitFlex,
	InlineFlex,
	WebKitInlineFlex,
	Contents,
	Grid,
	InlineGrid,
	None
}
