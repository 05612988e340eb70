/*
 * Fills cells from a line-based text format. Header lines are skipped until a row marker appears.
 * After that, lines are read in pairs, where the second line decides what goes into the cell. Each
 * later marker starts a new row at firstColumn.
 */
using System;
using System.IO;
using Aspose.Cells;

internal sealed class TxtCellLoader
{
	internal TxtCellLoader()
	{
	}

	internal void LoadCells(StreamReader reader, Cells cells, int firstRow, int firstColumn, TxtLoadOptions options)
	{
		// Starts one row above firstRow because the first marker increments it.
		int row = firstRow - 1;
		int column = firstColumn;
		bool inHeader = true;
		string text = null;
		while (reader.Peek() != -1)
		{
			string line = reader.ReadLine();
			if (line == null)
			{
				continue;
			}
			if (inHeader)
			{
				if (line == StringTable.xjd(-301370571))
				{
					line = reader.ReadLine();
					NumberFormatter.ParseInt(line.Split(',')[1]);
				}
				else if (line == StringTable.xjd(-301370592))
				{
					inHeader = false;
					row++;
					column = firstColumn;
				}
				continue;
			}
			string valueLine = reader.ReadLine();
			if (valueLine == StringTable.xjd(-301370592))
			{
				inHeader = false;
				row++;
				column = firstColumn;
				continue;
			}
			if (valueLine == StringTable.xjd(-301370594))
			{
				// String values take the first line minus its first two characters.
				text = line.Substring(2);
				cells[row, column].PutValue(text, true, true);
			}
			else if (valueLine == StringTable.xjd(-301370602))
			{
				cells[row, column].PutValue(StringTable.xjd(-301395481));
			}
			else if (valueLine == StringTable.xjd(-301351961))
			{
				cells[row, column].PutValue(true);
			}
			else if (valueLine == StringTable.xjd(-301351972))
			{
				cells[row, column].PutValue(false);
			}
			else if (valueLine.Length > 2 && valueLine[0] == '"')
			{
				// A quoted second line is stored without its first and last characters, so "abc"
				// becomes abc.
				cells[row, column].PutValue(valueLine.Substring(1, valueLine.Length - 2));
			}
			// The column advances even when no branch matched, which leaves that cell untouched.
			column++;
		}
	}
}
