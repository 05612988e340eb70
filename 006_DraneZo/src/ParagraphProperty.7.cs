/// <summary>
/// Values are explicit and contiguous from 0 to 42. Renumbering a member changes what any cast or
/// stored integer maps to. Append new members after LineHeightCorrection, starting at 43.
/// </summary>
internal enum ParagraphProperty
{
  X = 0,
  Y = 1,
  LeftMargin = 2,
  FirstLineLeftMargin = 3,
  RightMargin = 4,
  TopMargin = 5,
  BottomMargin = 6,
  Width = 7,
  Height = 8,
  FontFace = 9,
  FontSize = 10, // 0x0000000A
  FontStyle = 11, // 0x0000000B
  HorizontalAlignment = 12, // 0x0000000C
  VerticalAlignment = 13, // 0x0000000D
  LineInterval = 14, // 0x0000000E
  TabPosition = 15, // 0x0000000F
  ListNumberPosition = 16, // 0x00000010
  ListTextPosition = 17, // 0x00000011
  ListLevel = 18, // 0x00000012
  ListStartAt = 19, // 0x00000013
  ListStyleName = 20, // 0x00000014
  ListNumberFormat = 21, // 0x00000015
  Color = 22, // 0x00000016
  CellSpacing = 23, // 0x00000017
  Font = 24, // 0x00000018
  ZId = 25, // 0x00000019
  TabsPositions = 26, // 0x0000001A
  FirstLineHeight = 27, // 0x0000001B
  Superscript = 28, // 0x0000001C
  WordSpacing = 29, // 0x0000001D
  LetterSpacing = 30, // 0x0000001E
  ElementID = 31, // 0x0000001F
  Invisible = 32, // 0x00000020
  YScale = 33, // 0x00000021
  LayerId = 34, // 0x00000022
  LayerAngle = 35, // 0x00000023
  OverflowHeight = 36, // 0x00000024
  ShiftY = 37, // 0x00000025
  CorrectionY = 38, // 0x00000026
  BaseLine = 39, // 0x00000027
  Highlight = 40, // 0x00000028
  Right = 41, // 0x00000029
  LineHeightCorrection = 42, // 0x0000002A
}
