/// <summary>
/// Lists CSS display kinds in a byte-sized enum, numbered 0 to 24; Inline is zero and so the
/// default value, and None comes last at 24.
/// </summary>
internal enum DisplayKind2 : byte {
	Inline = 0,
	Block = 1,
	ListItem = 2,
	Compact = 3,
	InlineBlock = 4,
	Table = 5,
	InlineTable = 6,
	TableRowGroup = 7,
	TableHeaderGroup = 8,
	TableFooterGroup = 9,
	TableRow = 10,
	TableColumnGroup = 11,
	TableColumn = 12,
	TableCell = 13,
	TableCaption = 14,
	Box = 15,
	InlineBox = 16,
	Flex = 17,
	WebKitFlex = 18,
	InlineFlex = 19,
	WebKitInlineFlex = 20,
	Contents = 21,
	Grid = 22,
	InlineGrid = 23,
	None = 24
}
