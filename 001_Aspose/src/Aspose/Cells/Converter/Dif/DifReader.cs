/*
 * Reads DIF-style text into worksheet cells, beginning at a given row and column. A header phase
 * scans lines until BOT, reading a column count from the line after TUPLES. After that, each data
 * tuple is read as a pair of lines, and the second line decides what is written from the first. A
 * BOT line moves to the next row.
 */
using System.IO;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Converter.Dif
{
	class DifReader
	{
		internal DifReader()
		{

		}

		internal void Read(StreamReader reader, Cells cells, int startRow, int startColumn, TxtLoadOptions opt)
		{	
			// Starts one row above startRow because the first BOT increments it, so the data lands
			// on startRow.
			int row = startRow - 1;
			int col = startColumn;
			int colCount = 0;
			bool isMeta = true;
			string[] wordArray = null;
			string str = null;
			while (reader.Peek() != -1)
			{
				string tempStr = reader.ReadLine();
				if (tempStr == null)
				{
					continue;
				}
				if (isMeta)
				{
					if(tempStr == "TUPLES")
					{
						tempStr = reader.ReadLine();
						wordArray = tempStr.Split(',');
						colCount = PalFormatter.ParseInt(wordArray[1]);
					}
					else if(tempStr == "BOT")
					{
						isMeta = false;
						row++;
						col = startColumn;
					}
				}
				else
				{
					string str2;
					
					switch((str2 = reader.ReadLine()))
					{
						case "":
							break;
						case "BOT":
							isMeta = false;
							row++;
							col = startColumn;
							// The continue skips the col++ below, so the new row starts at
							// startColumn.
							continue;
						case "V":
							// For a tuple line such as "0,12", dropping the two-character prefix
							// keeps "12".
							str = tempStr.Substring(2);
							cells[row, col].PutValue(str, true, true);
							break;
						case "ERROR":
							cells[row, col].PutValue("#VALUE!");
							break;
						case "TRUE":
							cells[row, col].PutValue(true);
							break;
						case "FALSE":
							cells[row, col].PutValue(false);
							break;
						default:
							if (str2 != null && str2.Length > 2 && str2[0] == '"')
							{
								// Strips the first and last characters, so a quoted "abc" becomes
								// abc.
								cells[row, col].PutValue(str2.Substring(1, str2.Length - 2));
							}
							break;
					}
					 col ++;
				}
			}
		}
	}
}
