/// <summary>
/// Display kinds named like CSS display values, stored in one byte; members run implicitly from
/// Inline = 0 to None = 24, so default(DisplayType) is Inline.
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
