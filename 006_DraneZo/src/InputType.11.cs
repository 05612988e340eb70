using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt(kar.Members)]
internal enum InputType
{
  /// <summary>
  /// Numbering starts at 1, so default(InputType) is 0 and matches no member.
  /// </summary>
  Hidden = 1,
  Text = 2,
  Search = 3,
  Telephone = 4,
  Url = 5,
  Email = 6,
  Password = 7,
  Date = 8,
  Month = 9,
  Week = 10, // 0x0000000A
  Time = 11, // 0x0000000B
  LocalDateTime = 12, // 0x0000000C
  Number = 13, // 0x0000000D
  Range = 14, // 0x0000000E
  Color = 15, // 0x0000000F
  Checkbox = 16, // 0x00000010
  Radio = 17, // 0x00000011
  File = 18, // 0x00000012
  Submit = 19, // 0x00000013
  Image = 20, // 0x00000014
  Reset = 21, // 0x00000015
  Button = 22, // 0x00000016
}
