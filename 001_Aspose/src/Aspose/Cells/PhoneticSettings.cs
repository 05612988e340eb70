/*
 * Parses, edits, compares and re-serializes the phonetic block of a string. The block holds a font
 * id, an Option byte, one UTF-16 phonetic string, and per-run entries that tie slices of that
 * string to spans of the cell text. Load splits the phonetic string into PhoneticRun values, and
 * To concatenates the runs back with matching offsets. Option uses the same bit layout as
 * PhoneticInfo: bits 0-1 hold the type and bits 2-3 the alignment.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
	internal class PhoneticSettings
	{
		internal int FontId;

		internal PhoneticRunCollection PhoneticRuns;

		/// <summary>
		/// Runs are duplicated through PhoneticRunCollection.GetCopy, so the copy and this object
		/// share no run objects.
		/// </summary>
		internal PhoneticSettings GetCopy()
		{
			PhoneticSettings setting = new PhoneticSettings();
			setting.Option = this.Option;
			setting.FontId=this.FontId;
			setting.PhoneticRuns = PhoneticRuns.GetCopy();
			return setting;
		}

		internal PhoneticAlignmentType Alignment{
			get{
				switch((Option&12)>>2)
				{
					case 0:
						return PhoneticAlignmentType.NoControl;
					case 1:
						return PhoneticAlignmentType.Left;
					case 2:
						return PhoneticAlignmentType.Center;
					case 3:
						return PhoneticAlignmentType.Distributed;
					default:
						return PhoneticAlignmentType.Left;
				}
			}
			set{
				byte option =0;
				switch(value)
				{
					case PhoneticAlignmentType.NoControl:
						option=0;
						break;
					case PhoneticAlignmentType.Left:
						option=1;
						break;
					case PhoneticAlignmentType.Center:
						option=2;
						break;
					case PhoneticAlignmentType.Distributed:
						option=3;
						break;
				}
				// Mask 51 clears only the alignment bits 2-3 and bits 6-7, keeping the type and
				// bits 4-5.
				Option &= 32+16+3;
				Option |= (byte)(option<<2);
			}
		}

		internal PhoneticType PhoneticType{
			get{
				switch(Option&3)
				{
					case 0:
						return PhoneticType.HalfWidthKatakana;
					case 1:
						return PhoneticType.FullWidthKatakana;
					case 2:
						return PhoneticType.Hiragana;
					case 3:
						return PhoneticType.None;
					default:
						return PhoneticType.FullWidthKatakana;
				}
			}
			set
			{
				byte option= 0;
				switch(value)
				{
					case PhoneticType.HalfWidthKatakana:
						option=0;
						break;
					case PhoneticType.FullWidthKatakana:
						option=1;
						break;
					case PhoneticType.Hiragana:
						option=2;
						break;
					case PhoneticType.None:
						option=3;
						break;
				}
				// Mask 60 clears only the type bits 0-1 and bits 6-7, keeping the alignment and
				// bits 4-5.
				Option&=32+16+12;
				Option |= option;
			}
		}

		internal byte Option = 5;

		internal PhoneticSettings()
		{
			PhoneticRuns = new PhoneticRunCollection();
		}

		/// <summary>
		/// Within one sheet the font index is reused as is; otherwise the font is looked up in the
		/// source's font list and mapped to an index in the destination's.
		/// </summary>
		internal void Copy(PhoneticSettings source, Cells sourceCells, Cells destCells, CopyOptions options)
		{
			if(options.IsInSameSheet)
			{
				FontId = source.FontId;
			}
			else
			{
				Font font1 = sourceCells.Sheets.Fonts.GetByFontIndex(source.FontId);
				FontId = destCells.Sheets.Fonts.FindFontIndex(font1, options);
			}
			Option = source.Option;
			PhoneticRuns.Copy(source.PhoneticRuns, options);
		}

		/// <summary>
		/// Runs are compared pairwise in order, so the same runs in a different order count as
		/// unequal.
		/// </summary>
		internal bool Equals(PhoneticSettings b)
		{
			if(FontId !=b.FontId)
			{
				return false;
			}
			else if(Option!=b.Option)
			{
				return false;
			}
			else if(PhoneticRuns.Count != b.PhoneticRuns.Count)
			{
				return false;
			}
			else
			{
				int i;
				for (i = 0; i < b.PhoneticRuns.Count; i++)
				{
					PhoneticRun run = b.PhoneticRuns[i];
					PhoneticRun r =  PhoneticRuns[i];
					if (run.StartIndex != r.StartIndex)
					{
						return false;
					}
					if (run.Length != r.Length)
					{
						return false;
					}
					if (run.Value != r.Value)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Blocks shorter than 10 bytes leave every field at its default. Layout: 4 header bytes,
		/// font at 4, Option at 6, run count at 8, character count at 10, 2 skipped bytes, the
		/// string, then 6 bytes per run.
		/// </summary>
		internal void Load(byte[] data, int cellValueLength)
		{
			if(data.Length <10)
				return;
			int pos = 4;
			FontId = BitConverter.ToUInt16(data, pos);
			pos += 2;
			Option = data[pos];
			pos += 2;
			int phoneticRunCount = BitConverter.ToUInt16(data, pos);
			pos += 2;
			int stringLength = BitConverter.ToUInt16(data, pos);
			pos += 4;
			string strvalue = null;
			// An empty string adds no runs, even when the run count is nonzero.
			if (stringLength == 0)
			{
				pos += 2;
			}
			else
			{
				if ((pos + stringLength * 2) > data.Length)
					return;
				strvalue = System.Text.Encoding.Unicode.GetString(data, pos, stringLength * 2);
				pos += stringLength * 2;
				// With no run entries, a single run covers the whole cell text and takes the whole
				// phonetic string.
				if (phoneticRunCount ==0)
				{
					PhoneticRun run = new PhoneticRun();
					run.StartIndex = 0;
					run.Length= cellValueLength;
					run.Value = strvalue;
					this.PhoneticRuns.Add(run);
				}
				else
				{
					PhoneticRun preRun = null;
					int endingSpit = 0;
					// Each run takes the phonetic text from its own start up to the next run's
					// start. For "abcdef" with starts 0 and 2, the runs get "ab" and "cdef".
					for (int k = 0; k < phoneticRunCount; k++)
					{
						int startSpit = BitConverter.ToUInt16(data, pos);
						// A start at or past the string's end ends parsing: the previous run takes
						// the rest, and the remaining entries are ignored.
						if (startSpit >= strvalue.Length)
						{
							if(preRun!=null)
							{
								preRun.Value = strvalue.Substring(endingSpit);
							}
							return;
						}
						
						int textStartOffset = BitConverter.ToUInt16(data, pos+2);
						int end = BitConverter.ToUInt16(data, pos+4);
						PhoneticRun run = new PhoneticRun();
						run.StartIndex= textStartOffset;
						// The stored end is inclusive, so a start of 2 and an end of 4 give a
						// Length of 3.
						run.Length = end-textStartOffset+1;
						this.PhoneticRuns.Add(run);
						if(preRun!=null)
						{
							preRun.Value = strvalue.Substring(endingSpit, startSpit-endingSpit);
						}
						preRun = run;
						endingSpit = startSpit;
						pos += 6;
					}

					if(preRun!=null)
					{
						preRun.Value = strvalue.Substring(endingSpit);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when there are no runs. Otherwise the array holds a 4-byte header, 10 fixed
		/// bytes, 6 bytes per run and 2 bytes per phonetic character; one run with "ab" gives
		/// 4+10+6+4=24 bytes.
		/// </summary>
		internal byte[] To(int cellValueLength)
		{
			if (PhoneticRuns.Count==0)
			{
				return null;
            }


            int totalLength = 4 + 10 + PhoneticRuns.Count * 6;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			
			foreach(PhoneticRun run in PhoneticRuns)
			{
				builder.Append(run.Value);
				totalLength += run.Value.Length*2;
            }

			byte[] data = new byte[totalLength];
			int pos = 0;

			data[pos] = 1;
			pos += 2;//Record Identifier
			// The record length excludes the 4-byte header, so the 24-byte example stores 20.
			Array.Copy((BitConverter.GetBytes(totalLength-4)), 0, data, pos, 2);
			pos +=2;//Record Length
			Array.Copy((BitConverter.GetBytes(FontId)), 0, data, pos, 2);
			pos += 2;//Font
			data[pos] = Option;
			pos += 2; //Option
			Array.Copy((BitConverter.GetBytes(PhoneticRuns.Count)), 0, data, pos, 2);
			pos += 2; //Phonetic Runs Counts.
			Array.Copy((BitConverter.GetBytes(builder.Length)), 0, data, pos, 2);
			pos += 2; //Length of Chracters
			// The character count is written a second time, filling the two bytes that Load skips
			// after the count.
			Array.Copy((BitConverter.GetBytes(builder.Length)), 0, data, pos, 2);
			pos += 2;
			Array.Copy((System.Text.Encoding.Unicode.GetBytes(builder.ToString())), 0, data, pos, builder.Length*2);
			pos += builder.Length*2;
			// startIndex accumulates run value lengths, so each run points into the concatenated
			// string; runs "ab" and "cd" get starts 0 and 2.
			int startIndex = 0;
			for(int i=0;i<PhoneticRuns.Count;i++)
			{
				PhoneticRun run2 = PhoneticRuns[i];
				Array.Copy((BitConverter.GetBytes(startIndex)), 0, data, pos, 2);
				Array.Copy((BitConverter.GetBytes(run2.StartIndex)), 0, data, pos+2, 2);
				// The end is written inclusive as StartIndex+Length-1, the inverse of Load's
				// end-start+1.
				Array.Copy((BitConverter.GetBytes(run2.Length+run2.StartIndex-1)), 0, data, pos+4, 2);
				startIndex += run2.Value.Length;
				pos += 6;
			}

			return data;
        }
	}
}
