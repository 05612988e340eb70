/*
 * Twenty-five display kinds stored in one byte and numbered 0 to 24 in declaration order. Inline
 * is 0 and so is the default value, while None is 24; a zero-initialised field therefore reads as
 * Inline, not None.
 */
using System.Reflection.Emit;

internal enum DisplayMode2 : byte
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
