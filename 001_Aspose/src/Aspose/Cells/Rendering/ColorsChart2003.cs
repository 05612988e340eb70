/*
 * Holds a chart palette of packed integer colors in a SortedList keyed 0, 1, 2… and turns a
 * position into a System.Drawing.Color. The constructor fills it from the caller's list or, if
 * that is null or empty, from a built-in table, optionally after a fixed block of 14 entries.
 * GetColor wraps any index past the end, and ChangePalette overwrites entries from a start key
 * that can skip that fixed block. Each int keeps red in its low byte, green in the next and blue
 * in the third.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// A table of colors.
	/// </summary>
	internal class ColorsChart2003
	{
		#region Fields

		/// <summary>
		/// The constructor stores keys as consecutive ints from 0, so a key is also a palette
		/// position; values are boxed packed ints.
		/// </summary>
		private SortedList colorList;

		#endregion

		#region ColorsChart2003

		internal ColorsChart2003(SortedList sourceList, bool useExcel4Palette)
		{
			colorList = new SortedList();

			int index = 0;

			// With this flag the fixed 14 entries take keys 0–13 and everything after them starts
			// at key 14.
			if (useExcel4Palette)
			{
				//these are the first 14 REGARDLESS of source.
				colorList[index++] = 0x00FF;
				colorList[index++] = 0xFF00;
				colorList[index++] = 0xFF0000;
				colorList[index++] = 0xFFFF;
				colorList[index++] = 0xFF00FF;
				colorList[index++] = 0xFFFF00;
				colorList[index++] = 0x0080;
				colorList[index++] = 0x008000;
				colorList[index++] = 0x800000;
				colorList[index++] = 0x008080;
				colorList[index++] = 0x800080;
				colorList[index++] = 0x808000;
				colorList[index++] = 0xC0C0C0;
				colorList[index++] = 0x808080;	
			}

			// A null or empty source falls back to this 56-entry table, so the palette is never
			// empty and the modulo in GetColor never divides by zero.
			if (sourceList == null || sourceList.Count == 0)
			{
				colorList[index++] = 0xFF9999;
				colorList[index++] = 0x663399;
				colorList[index++] = 0xCCFFFF;
				colorList[index++] = 0xFFFFCC;
				colorList[index++] = 0x660066;
				colorList[index++] = 0x8080FF;
				colorList[index++] = 0xCC6600;
				colorList[index++] = 0xFFCCCC;
				colorList[index++] = 0x800000;
				colorList[index++] = 0xFF00FF;
				colorList[index++] = 0x00FFFF;
				colorList[index++] = 0xFFFF00;
				colorList[index++] = 0x800080;
				colorList[index++] = 0x000080;
				colorList[index++] = 0x808000;
				colorList[index++] = 0xFF0000;
				colorList[index++] = 0xFFCC00;
				colorList[index++] = 0xFFFFCC;
				colorList[index++] = 0xCCFFCC;
				colorList[index++] = 0x99FFFF;
				colorList[index++] = 0xFFCC99;
				colorList[index++] = 0xCC99FF;
				colorList[index++] = 0xFF99CC;
				colorList[index++] = 0x99CCFF;
				colorList[index++] = 0xFF6633;
				colorList[index++] = 0xCCCC33;
				colorList[index++] = 0x00CC99;
				colorList[index++] = 0x00CCFF;
				colorList[index++] = 0x0099FF;
				colorList[index++] = 0x0066FF;
				colorList[index++] = 0x996666;
				colorList[index++] = 0x969696;
				colorList[index++] = 0x663300;
				colorList[index++] = 0x669933;
				colorList[index++] = 0x003300;
				colorList[index++] = 0x003333;
				colorList[index++] = 0x003399;
				colorList[index++] = 0x663399;
				colorList[index++] = 0x993333;
				colorList[index++] = 0x333333;
				colorList[index++] = 0x0000;
				colorList[index++] = 0xFFFFFF;
				colorList[index++] = 0x00FF;
				colorList[index++] = 0xFF00;
				colorList[index++] = 0xFF0000;
				colorList[index++] = 0xFFFF;
				colorList[index++] = 0xFF00FF;
				colorList[index++] = 0xFFFF00;
				colorList[index++] = 0x0080;
				colorList[index++] = 0x008000;
				colorList[index++] = 0x800000;
				colorList[index++] = 0x008080;
				colorList[index++] = 0x800080;
				colorList[index++] = 0x808000;
				colorList[index++] = 0xC0C0C0;
				colorList[index++] = 0x808080;	
			}
			else
			{

				for (int i = 0; i < sourceList.Count; i++)
				{
                    // Source values are read by key 0 to Count-1 and placed after any fixed block;
                    // with the flag, source key 0 lands at key 14.
                    colorList[index++] = sourceList[i];

				}
			}

		}
 
		#endregion
		
		#region Methods
		/// <summary>
		/// return index's color.if index>the max index of Colors,index=index%the max index of Colors.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>Return color by index</returns>
		internal Color GetColor(int index)
		{
			// Wraps past the end: with 56 entries, index 60 reads key 4.
			int value = (int)colorList[index % colorList.Count];

			// Unpacking example: 0x336699 gives red 0x99, green 0x66, blue 0x33.
			int red = value & 0xFF;

			int green = (value & 0xFF00) >> 8;

			int blue = (value & 0xFF0000) >> 16;

			

			// The three-argument overload makes the color fully opaque.
			return Color.FromArgb(red, green, blue);
		}

		private int GetIntColor(int index)
		{
			if (index < colorList.Count)
			{
				return (int)colorList[index];
			}
			else
				return 0;
		}

		private void SetColor(int color, int index)
		{
			colorList[index] = color;
		}

		private void ChangePalette(Color color, int index)
		{
			//get the value as a 32 bit int
			
			
			int value = (int)color.R + ((int)color.G<<8) + ((int)color.B<<16);

			SetColor(value, index);
		}

		internal void ChangePalette(Color[] colors, bool useExcel4Palette)
		{

		
			// Null or empty input leaves the palette unchanged.
			if (colors == null || colors.Length == 0)
				return;

			int start = 0;

			if (useExcel4Palette)
			{
				// Starting at 14 leaves keys 0–13 untouched; this lines up with the constructor's
				// layout only when both get the same flag.
				start = 14;
			}

			for(int i = 0; i < colors.Length; i++)
			{
				// Packs the same way GetColor unpacks, so a color written here reads back with the
				// same RGB; its alpha is dropped.
				int value = colors[i].R +  ((int)colors[i].G<<8) + ((int)colors[i].B<<16);

				// Colors go to consecutive keys from start; the SortedList indexer overwrites an
				// existing key and adds a missing one.
				SetColor(value, start);

				start++;
			}

		}

		#endregion
	}

}
