/*
 * Moves the fifteen fill and shadow cells of a Fill between the object and its XML element.
 * ReadChildElements maps each child element name to an index through a static dictionary and
 * stores that cell into the matching Fill member. Process writes the element, its delete flag and
 * then all fifteen cells in the same order as the dictionary. The Write methods without a name
 * parameter read cells through ReadCell. The WriteNamed methods emit cells, leaving out themed
 * values for four colour cells.
 */
using System.Collections.Generic;

using Aspose.Diagram;

internal sealed class FillPropertyBinder : ElementBase
{
	/// <summary>
	/// Shared by all instances and built when the first named child element is read. The field is
	/// assigned only after all fifteen entries have been added.
	/// </summary>
	private static Dictionary<string, int> cellIndexes;

	private Fill fill;

	/// <summary>
	/// Copied from fill.Ns at construction and passed to every element and cell write, so later
	/// changes to fill.Ns do not reach this binder.
	/// </summary>
	private WriteMode writeMode;

	private DisposableBase2 context;

	public FillPropertyBinder(Fill fill, DisposableBase2 context)
		: base(fill.Node, context)
	{
		this.fill = fill;
		this.context = context;
		writeMode = fill.Ns;
	}

	protected override void ReadChildElements()
	{
		TokenReader token = new TokenReader();
		// Runs until ReadNext returns false. Tokens with no name, and names missing from the map,
		// are passed over without error.
		while (GetReader().ReadNext(token, StringTable.GetString2(-231445308)))
		{
			string name;
			if ((name = token.ReadName()) != null)
			{
				if (cellIndexes == null)
				{
					Dictionary<string, int> indexes = new Dictionary<string, int>(15);
					indexes.Add(StringTable.GetString2(-231455626), 0);
					indexes.Add(StringTable.GetString2(-231455680), 1);
					indexes.Add(StringTable.GetString2(-231455664), 2);
					indexes.Add(StringTable.GetString2(-231455710), 3);
					indexes.Add(StringTable.GetString2(-231455732), 4);
					indexes.Add(StringTable.GetString2(-231455716), 5);
					indexes.Add(StringTable.GetString2(-231455506), 6);
					indexes.Add(StringTable.GetString2(-231455499), 7);
					indexes.Add(StringTable.GetString2(-231455550), 8);
					indexes.Add(StringTable.GetString2(-231455575), 9);
					indexes.Add(StringTable.GetString2(-231455562), 10);
					indexes.Add(StringTable.GetString2(-231455614), 11);
					indexes.Add(StringTable.GetString2(-231455895), 12);
					indexes.Add(StringTable.GetString2(-231455888), 13);
					indexes.Add(StringTable.GetString2(-231455916), 14);
					cellIndexes = indexes;
				}
				int index;
				if (cellIndexes.TryGetValue(name, out index))
				{
					// Index n here matches the n-th call in WriteAllProperties, so a cell that is
					// read is written back under the same name and in the same position.
					switch (index)
					{
					case 0:
						WriteFillForeground();
						break;
					case 1:
						WriteFillBackground();
						break;
					case 2:
						WriteFillPattern();
						break;
					case 3:
						WriteShadowForeground();
						break;
					case 4:
						WriteShadowBackground();
						break;
					case 5:
						WriteShadowPattern();
						break;
					case 6:
						WriteFillForegroundTrans();
						break;
					case 7:
						WriteFillBackgroundTrans();
						break;
					case 8:
						WriteShadowForegroundTrans();
						break;
					case 9:
						WriteShadowBackgroundTrans();
						break;
					case 10:
						WriteShapeShadowType();
						break;
					case 11:
						WriteShapeShadowOffsetX();
						break;
					case 12:
						WriteShapeShadowOffsetY();
						break;
					case 13:
						WriteShapeShadowObliqueAngle();
						break;
					case 14:
						WriteShapeShadowScaleFactor();
						break;
					}
				}
			}
		}
	}

	protected override void WriteAllProperties()
	{
		WriteNamedFillForeground(StringTable.GetString2(-231455626));
		WriteNamedFillBackground(StringTable.GetString2(-231455680));
		WriteNamedFillPattern(StringTable.GetString2(-231455664));
		WriteNamedShadowForeground(StringTable.GetString2(-231455710));
		WriteNamedShadowBackground(StringTable.GetString2(-231455732));
		WriteNamedShadowPattern(StringTable.GetString2(-231455716));
		WriteNamedFillForegroundTrans(StringTable.GetString2(-231455506));
		WriteNamedFillBackgroundTrans(StringTable.GetString2(-231455499));
		WriteNamedShadowForegroundTrans(StringTable.GetString2(-231455550));
		WriteNamedShadowBackgroundTrans(StringTable.GetString2(-231455575));
		WriteNamedShapeShadowType(StringTable.GetString2(-231455562));
		WriteNamedShapeShadowOffsetX(StringTable.GetString2(-231455614));
		WriteNamedShapeShadowOffsetY(StringTable.GetString2(-231455895));
		WriteNamedShapeShadowObliqueAngle(StringTable.GetString2(-231455888));
		WriteNamedShapeShadowScaleFactor(StringTable.GetString2(-231455916));
	}

	protected override void ReadDeleted()
	{
		fill.Del = GetReader().ReadAttribute(StringTable.GetString2(-231419205), fill.Del);
	}

	/// <summary>
	/// An empty source writes nothing at all, not even an empty element. Otherwise the delete
	/// attribute is written before the cells.
	/// </summary>
	public override void Process()
	{
		if (!GetSource().IsEmpty())
		{
			GetWriter().Write(GetSource().GetName(), writeMode);
			WriteDelete();
			WriteAllProperties();
			GetWriter().WriteEnd();
		}
	}

	protected override void WriteDelete()
	{
		GetWriter().WriteOptional(StringTable.GetString2(-231419205), fill.Del);
	}

	public void WriteFillForeground()
	{
		this.ReadCell(fill.FillForegnd);
	}

	public void WriteFillBackground()
	{
		this.ReadCell(fill.FillBkgnd);
	}

	public void WriteFillPattern()
	{
		this.ReadCell(fill.FillPattern);
	}

	public void WriteShadowForeground()
	{
		this.ReadCell(fill.ShdwForegnd);
	}

	public void WriteShadowBackground()
	{
		this.ReadCell(fill.ShdwBkgnd);
	}

	public void WriteShadowPattern()
	{
		this.ReadCell(fill.ShdwPattern);
	}

	public void WriteFillForegroundTrans()
	{
		this.ReadCell(fill.FillForegndTrans);
	}

	public void WriteFillBackgroundTrans()
	{
		this.ReadCell(fill.FillBkgndTrans);
	}

	public void WriteShadowForegroundTrans()
	{
		this.ReadCell(fill.ShdwForegndTrans);
	}

	public void WriteShadowBackgroundTrans()
	{
		this.ReadCell(fill.ShdwBkgndTrans);
	}

	/// <summary>
	/// Shadow type is split in two: ReadCell fills ShapeShdwType.Ufe, then the following ReadInt
	/// supplies the value, which is cast to ShapeShdwTypeValue with no range check.
	/// </summary>
	public void WriteShapeShadowType()
	{
		this.ReadCell(fill.ShapeShdwType.Ufe);
		fill.ShapeShdwType.Value = (ShapeShdwTypeValue)GetReader().ReadInt();
	}

	public void WriteShapeShadowOffsetX()
	{
		this.ReadCell(fill.ShapeShdwOffsetX);
	}

	public void WriteShapeShadowOffsetY()
	{
		this.ReadCell(fill.ShapeShdwOffsetY);
	}

	public void WriteShapeShadowObliqueAngle()
	{
		this.ReadCell(fill.ShapeShdwObliqueAngle);
	}

	public void WriteShapeShadowScaleFactor()
	{
		this.ReadCell(fill.ShapeShdwScaleFactor);
	}

	/// <summary>
	/// A themed colour is left out of the output entirely. The same rule applies to the fill
	/// background and to both shadow colours, but not to patterns, transparencies or shadow
	/// geometry.
	/// </summary>
	public void WriteNamedFillForeground(string name)
	{
		if (!fill.FillForegnd.IsThemed)
		{
			this.WriteCell(name, fill.FillForegnd, writeMode);
		}
	}

	public void WriteNamedFillBackground(string name)
	{
		if (!fill.FillBkgnd.IsThemed)
		{
			this.WriteCell(name, fill.FillBkgnd, writeMode);
		}
	}

	public void WriteNamedFillPattern(string name)
	{
		// Works on a clone, so clearing the formula for one matching string does not change the
		// live FillPattern. When the formula equals that table string, the clone's F is emptied
		// before writing.
		IntValue value = (IntValue)fill.FillPattern.Clone();
		if (fill.FillPattern.Ufe.F == StringTable.GetString2(-231446012))
		{
			value.Ufe.F = string.Empty;
		}
		this.WriteCell(name, value, writeMode);
	}

	public void WriteNamedShadowForeground(string name)
	{
		if (!fill.ShdwForegnd.IsThemed)
		{
			this.WriteCell(name, fill.ShdwForegnd, writeMode);
		}
	}

	public void WriteNamedShadowBackground(string name)
	{
		if (!fill.ShdwBkgnd.IsThemed)
		{
			this.WriteCell(name, fill.ShdwBkgnd, writeMode);
		}
	}

	public void WriteNamedShadowPattern(string name)
	{
		this.WriteCell(name, fill.ShdwPattern, writeMode);
	}

	public void WriteNamedFillForegroundTrans(string name)
	{
		this.WriteCell(name, fill.FillForegndTrans, writeMode);
	}

	public void WriteNamedFillBackgroundTrans(string name)
	{
		this.WriteCell(name, fill.FillBkgndTrans, writeMode);
	}

	public void WriteNamedShadowForegroundTrans(string name)
	{
		this.WriteCell(name, fill.ShdwForegndTrans, writeMode);
	}

	public void WriteNamedShadowBackgroundTrans(string name)
	{
		this.WriteCell(name, fill.ShdwBkgndTrans, writeMode);
	}

	public void WriteNamedShapeShadowType(string name)
	{
		// Passes Ufe and the enum value as an int separately, mirroring the two-step read in
		// WriteShapeShadowType.
		this.WriteCell(name, fill.ShapeShdwType.Ufe, (int)fill.ShapeShdwType.Value, writeMode);
	}

	public void WriteNamedShapeShadowOffsetX(string name)
	{
		this.WriteCell(name, fill.ShapeShdwOffsetX, writeMode);
	}

	public void WriteNamedShapeShadowOffsetY(string name)
	{
		this.WriteCell(name, fill.ShapeShdwOffsetY, writeMode);
	}

	public void WriteNamedShapeShadowObliqueAngle(string name)
	{
		this.WriteCell(name, fill.ShapeShdwObliqueAngle, writeMode);
	}

	public void WriteNamedShapeShadowScaleFactor(string name)
	{
		this.WriteCell(name, fill.ShapeShdwScaleFactor, writeMode);
	}
}
