/*
 * Moves a paragraph's fourteen properties (indents, spacing, alignment, bullet settings, text
 * position after the bullet and flags) between the paragraph and named elements. The same fourteen
 * element names, in the same order, appear in AddSlotMappings, in the lookup table in ReadElements
 * and in WriteElements. Adding a property therefore means updating all three places plus a switch
 * case. Methods without parameters serve the reading path, and the overloads that take a name
 * serve writing. IX and Del are handled separately through the index-field methods.
 */
using System;
using System.Collections.Generic;

using Aspose.Diagram;

using Color = System.Drawing.Color;

internal sealed class ParagraphMapperXML : ElementBase
{
	/// <summary>
	/// The paragraph that every read and write method reads from or updates.
	/// </summary>
	private Para paragraph;
	/// <summary>
	/// The base receives para.aets() and the owner. The Para itself is kept for property access.
	/// </summary>
	public ParagraphMapperXML(Para para, DisposableBase2 owner) : base(para.aets(), owner)
	{
		paragraph = para;
	}

	/// <summary>
	/// Registers each element name with a pair of MethodInvoker objects that name methods by
	/// string. The order matches the lookup table and WriteElements.
	/// </summary>
	protected override void AddSlotMappings()
	{
		abar().Register(StringTable.GetString2(-231412013), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395238)), new MethodInvoker(this, StringTable.GetString2(-231395291)) });

		abar().Register(StringTable.GetString2(-231412062), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395280)), new MethodInvoker(this, StringTable.GetString2(-231395326)) });

		abar().Register(StringTable.GetString2(-231412048), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395092)), new MethodInvoker(this, StringTable.GetString2(-231395073)) });

		abar().Register(StringTable.GetString2(-231412089), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395126)), new MethodInvoker(this, StringTable.GetString2(-231395109)) });

		abar().Register(StringTable.GetString2(-231412076), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395164)), new MethodInvoker(this, StringTable.GetString2(-231395145)) });

		abar().Register(StringTable.GetString2(-231412373), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395198)), new MethodInvoker(this, StringTable.GetString2(-231395476)) });

		abar().Register(StringTable.GetString2(-231412359), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395458)), new MethodInvoker(this, StringTable.GetString2(-231395510)) });

		abar().Register(StringTable.GetString2(-231412407), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395498)), new MethodInvoker(this, StringTable.GetString2(-231395545)) });

		abar().Register(StringTable.GetString2(-231412386), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395536)), new MethodInvoker(this, StringTable.GetString2(-231395556)) });

		abar().Register(StringTable.GetString2(-231412434), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395352)), new MethodInvoker(this, StringTable.GetString2(-231395339)) });

		abar().Register(StringTable.GetString2(-231412417), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395390)), new MethodInvoker(this, StringTable.GetString2(-231395417)) });

		abar().Register(StringTable.GetString2(-231412480), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395452)), new MethodInvoker(this, StringTable.GetString2(-231395731)) });

		abar().Register(StringTable.GetString2(-231412243), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395722)), new MethodInvoker(this, StringTable.GetString2(-231395749)) });

		abar().Register(StringTable.GetString2(-231412234), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395784)), new MethodInvoker(this, StringTable.GetString2(-231395832)) });
	}

	/// <summary>
	/// Loops while abap().eyo reports another token before the closing name. Each token name is
	/// looked up in the shared table, and the matching no-argument method is called for it. After a
	/// dispatch, continue moves on to the next token.
	/// </summary>
	protected override void ReadElements()
	{
		TokenReader reader = new TokenReader();
		while (abap().eyo(reader, StringTable.GetString2(-231412851)))
		{
			string name;
			if ((name = reader.ooh()) != null)
			{
				// Built lazily on first use and kept in a static field, so every instance shares
				// one table mapping the fourteen names to 0..13.
				if (LookupTables.LookupTable088 == null)
				{
					Dictionary<string, int> map = new Dictionary<string, int> (14);
					map.Add(StringTable.GetString2(-231412013), 0);
					map.Add(StringTable.GetString2(-231412062), 1);
					map.Add(StringTable.GetString2(-231412048), 2);
					map.Add(StringTable.GetString2(-231412089), 3);
					map.Add(StringTable.GetString2(-231412076), 4);
					map.Add(StringTable.GetString2(-231412373), 5);
					map.Add(StringTable.GetString2(-231412359), 6);
					map.Add(StringTable.GetString2(-231412407), 7);
					map.Add(StringTable.GetString2(-231412386), 8);
					map.Add(StringTable.GetString2(-231412434), 9);
					map.Add(StringTable.GetString2(-231412417), 10);
					map.Add(StringTable.GetString2(-231412480), 11);
					map.Add(StringTable.GetString2(-231412243), 12);
					map.Add(StringTable.GetString2(-231412234), 13);
					LookupTables.LookupTable088 = map;
				}
				int index;
				// Names missing from the table are skipped without error, and reading moves on to
				// the next token.
				if (LookupTables.LookupTable088.TryGetValue(name, out index))
				{
					switch (index)
					{
						case 0:
							WriteIndentFirst();
							continue;
						case 1:
							WriteIndentLeft();
							continue;
						case 2:
							WriteIndentRight();
							continue;
						case 3:
							WriteSpacingLine();
							continue;
						case 4:
							WriteSpacingBefore();
							continue;
						case 5:
							WriteSpacingAfter();
							continue;
						case 6:
							WriteHorzAlign();
							continue;
						case 7:
							WriteBullet();
							continue;
						case 8:
							WriteBulletString();
							continue;
						case 9:
							WriteBulletFont();
							continue;
						case 10:
							WriteLocalizeBulletFont();
							continue;
						case 11:
							WriteBulletFontSize();
							continue;
						case 12:
							WriteTextPosAfterBullet();
							continue;
						case 13:
							WriteFlags();
							continue;
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes all fourteen elements every time, in the fixed order of the registration, and passes
	/// each its element name.
	/// </summary>
	protected override void WriteElements()
	{
		WriteIndentFirst(StringTable.GetString2(-231412013));
		WriteIndentLeft(StringTable.GetString2(-231412062));
		WriteIndentRight(StringTable.GetString2(-231412048));
		WriteSpacingLine(StringTable.GetString2(-231412089));
		WriteSpacingBefore(StringTable.GetString2(-231412076));
		WriteSpacingAfter(StringTable.GetString2(-231412373));
		WriteHorzAlign(StringTable.GetString2(-231412359));
		WriteBullet(StringTable.GetString2(-231412407));
		WriteBulletString(StringTable.GetString2(-231412386));
		WriteBulletFont(StringTable.GetString2(-231412434));
		WriteLocalizeBulletFont(StringTable.GetString2(-231412417));
		WriteBulletFontSize(StringTable.GetString2(-231412480));
		WriteTextPosAfterBullet(StringTable.GetString2(-231412243));
		WriteFlags(StringTable.GetString2(-231412234));
	}

	/// <summary>
	/// Each call passes the current IX or Del value to abap().eyo and stores the returned value
	/// back on the paragraph.
	/// </summary>
	protected override void ReadIndexFields()
	{
		paragraph.IX = abap().eyo(StringTable.GetString2(-231419198), paragraph.IX);
		paragraph.Del = abap().eyo(StringTable.GetString2(-231419205), paragraph.Del);
	}

	/// <summary>
	/// Writes IX and Del through abaq().snw under the same two names that ReadIndexFields reads.
	/// </summary>
	protected override void WriteIndexFields()
	{
		abaq().snw(StringTable.GetString2(-231419198), paragraph.IX);
		abaq().snw(StringTable.GetString2(-231419205), paragraph.Del);
	}

	/// <summary>
	/// Called from ReadElements for its matching name, for example index 0 leads here. Each method
	/// of this group passes one paragraph cell to fuq.
	/// </summary>
	public void WriteIndentFirst()
	{
		fuq(paragraph.IndFirst);
	}

	public void WriteIndentLeft()
	{
		fuq(paragraph.IndLeft);
	}

	public void WriteIndentRight()
	{
		fuq(paragraph.IndRight);
	}

	public void WriteSpacingLine()
	{
		fuq(paragraph.SpLine);
	}

	public void WriteSpacingBefore()
	{
		fuq(paragraph.SpBefore);
	}

	public void WriteSpacingAfter()
	{
		fuq(paragraph.SpAfter);
	}

	/// <summary>
	/// The formula is handled first through fuq on HorzAlign.Ufe. Only then is the integer from
	/// abap().eyv() cast and stored as the enum value. Bullet and LocalizeBulletFont follow the
	/// same two steps.
	/// </summary>
	public void WriteHorzAlign()
	{
		fuq(paragraph.HorzAlign.Ufe);
		paragraph.HorzAlign.Value = (HorzAlignValue)abap().eyv();
	}

	public void WriteBullet()
	{
		fuq(paragraph.Bullet.Ufe);
		paragraph.Bullet.Value = (BulletValue)abap().eyv();
	}

	public void WriteBulletString()
	{
		fuq(paragraph.BulletStr);
	}

	public void WriteBulletFont()
	{
		fuq(paragraph.BulletFont);
	}

	public void WriteLocalizeBulletFont()
	{
		fuq(paragraph.LocalizeBulletFont.Ufe);
		paragraph.LocalizeBulletFont.Value = (LocalizeFontValue)abap().eyv();
	}

	public void WriteBulletFontSize()
	{
		fuq(paragraph.BulletFontSize);
	}

	public void WriteTextPosAfterBullet()
	{
		fuq(paragraph.TextPosAfterBullet);
	}

	public void WriteFlags()
	{
		fuq(paragraph.Flags);
	}

	/// <summary>
	/// Writing counterparts: each one passes its element name and the matching paragraph cell to
	/// fuq.
	/// </summary>
	public void WriteIndentFirst(string name)
	{
		fuq(name, paragraph.IndFirst);
	}

	public void WriteIndentLeft(string name)
	{
		fuq(name, paragraph.IndLeft);
	}

	public void WriteIndentRight(string name)
	{
		fuq(name, paragraph.IndRight);
	}

	public void WriteSpacingLine(string name)
	{
		fuq(name, paragraph.SpLine);
	}

	public void WriteSpacingBefore(string name)
	{
		fuq(name, paragraph.SpBefore);
	}

	public void WriteSpacingAfter(string name)
	{
		fuq(name, paragraph.SpAfter);
	}

	/// <summary>
	/// Enum-valued cells pass the formula together with the enum's integer value, mirroring the
	/// cast made when reading.
	/// </summary>
	public void WriteHorzAlign(string name)
	{
		fuq(name, paragraph.HorzAlign.Ufe, (int)paragraph.HorzAlign.Value);
	}

	public void WriteBullet(string name)
	{
		fuq(name, paragraph.Bullet.Ufe, (int)paragraph.Bullet.Value);
	}

	public void WriteBulletString(string name)
	{
		fuq(name, paragraph.BulletStr);
	}

	public void WriteBulletFont(string name)
	{
		fuq(name, paragraph.BulletFont);
	}

	public void WriteLocalizeBulletFont(string name)
	{
		fuq(name, paragraph.LocalizeBulletFont.Ufe, (int)paragraph.LocalizeBulletFont.Value);
	}

	public void WriteBulletFontSize(string name)
	{
		fuq(name, paragraph.BulletFontSize);
	}

	public void WriteTextPosAfterBullet(string name)
	{
		fuq(name, paragraph.TextPosAfterBullet);
	}

	public void WriteFlags(string name)
	{
		fuq(name, paragraph.Flags);
	}
}
