/*
 * Each column type is stored as its single-character code, so 'N' gives Number the value 78 and
 * 'C' gives Character 67.
 */
using System;
namespace Aspose.Cells.Dbf
{
	internal enum DbfColumnType
	{
		Number = 'N', SignedLong = 'I', Float = 'F',
		Currency = 'Y', Date = 'D', DateTime = 'T',
		Boolean = 'L', Memo = 'M', Double = 'B',
		General = 'G', Character = 'C', WideCharacter = 'W'
	}
}
