/// <summary>
/// Byte-backed enumeration of twenty-five display kinds numbered zero to twenty-four in declaration
/// order; Inline is zero and the default value, and None is the last member.
/// </summary>
internal enum DisplayType : byte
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
