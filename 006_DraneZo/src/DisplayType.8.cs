/// <summary>
/// Byte-backed enum of display values numbered from Inline = 0 to None = 24, so all 25 members fit
/// in one byte.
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
  None,
}
