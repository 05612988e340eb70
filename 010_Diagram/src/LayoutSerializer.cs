/*
 * Maps a Layout's cells to and from named XML child elements. On read, ReadFieldCommands looks
 * each element name up in a shared table of 18 names and calls the parameterless Sync method that
 * fills the matching cell. On write, WriteAllFields calls the string overloads with fifteen of
 * those names. The two sides pair up by element name, not by method name: the overload called with
 * a given name writes the same cell that the reader fills for that name. The Del flag is loaded
 * and saved separately.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal class LayoutSerializer : ElementBase
{
	/// <summary>
	/// The layout whose cells are filled on read and emitted on write. Its layout node is also
	/// handed to the base constructor.
	/// </summary>
	private Layout m_layout;

	public LayoutSerializer(Layout layout, DisposableBase2 owner) : base(layout.GetLayoutNode(), owner)
	{
		m_layout = layout;
	}

	protected override void DefineFieldMaps()
	{
		// Each key gets two invokers named by strings. These fifteen keys, in this order, are the
		// first fifteen names of the read table and the names written by WriteAllFields.
		GetHandlerRegistry().Register(StringTable.GetString2(-231441394), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373439)), new MethodInvoker(this, StringTable.GetString2(-231373863)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441388), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373717)), new MethodInvoker(this, StringTable.GetString2(-231373917)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441182), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373747)), new MethodInvoker(this, StringTable.GetString2(-231373947)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441212), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373741)), new MethodInvoker(this, StringTable.GetString2(-231374229)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441199), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373772)), new MethodInvoker(this, StringTable.GetString2(-231374260)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441219), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373796)), new MethodInvoker(this, StringTable.GetString2(-231374252)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441269), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373594)), new MethodInvoker(this, StringTable.GetString2(-231374274)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441258), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373619)), new MethodInvoker(this, StringTable.GetString2(-231374331)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441540), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373609)), new MethodInvoker(this, StringTable.GetString2(-231374097)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441589), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373638)), new MethodInvoker(this, StringTable.GetString2(-231374094)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441583), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373668)), new MethodInvoker(this, StringTable.GetString2(-231374124)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441601), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373978)), new MethodInvoker(this, StringTable.GetString2(-231374146)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441646), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231374001)), new MethodInvoker(this, StringTable.GetString2(-231374201)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441416), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373999)), new MethodInvoker(this, StringTable.GetString2(-231374487)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231441463), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231374018)), new MethodInvoker(this, StringTable.GetString2(-231374474)) });
	}

	protected override void ReadFieldCommands()
	{
		TokenReader token = new TokenReader();
		// Loops until the reader reaches the end element named by the second argument. Each pass
		// yields one child element name.
		while (GetReader().ReadNextElement(token, StringTable.GetString2(-231373428)))
		{
			string name = token.GetName();
			// A nameless token is skipped rather than looked up, since a dictionary lookup with a
			// null key would throw.
			if (name == null)
				continue;

			// The name-to-index table is built once, on first use, and kept in a static shared by
			// every instance. The capacity of 18 matches its 18 entries.
			if (LookupTables.LookupTable029 == null)
			{
				Dictionary<string, int> table = new Dictionary<string, int>(18);
				table.Add(StringTable.GetString2(-231441394), 0);
				table.Add(StringTable.GetString2(-231441388), 1);
				table.Add(StringTable.GetString2(-231441182), 2);
				table.Add(StringTable.GetString2(-231441212), 3);
				table.Add(StringTable.GetString2(-231441199), 4);
				table.Add(StringTable.GetString2(-231441219), 5);
				table.Add(StringTable.GetString2(-231441269), 6);
				table.Add(StringTable.GetString2(-231441258), 7);
				table.Add(StringTable.GetString2(-231441540), 8);
				table.Add(StringTable.GetString2(-231441589), 9);
				table.Add(StringTable.GetString2(-231441583), 10);
				table.Add(StringTable.GetString2(-231441601), 11);
				table.Add(StringTable.GetString2(-231441646), 12);
				table.Add(StringTable.GetString2(-231441416), 13);
				table.Add(StringTable.GetString2(-231441463), 14);
				table.Add(StringTable.GetString2(-231441502), 15);
				table.Add(StringTable.GetString2(-231441449), 16);
				table.Add(StringTable.GetString2(-231441660), 17);
				LookupTables.LookupTable029 = table;
			}

			int index;
			// Names not in the table are skipped, so an unknown child element does not stop the
			// read.
			if (!LookupTables.LookupTable029.TryGetValue(name, out index))
				continue;

			// The index picks the cell. For example, the name at index 3 calls SyncShapeFixedCode,
			// which reads a unit and then an enum value into ShapeFixedCode.
			switch (index)
			{
				case 0:
					SyncShapePermeableX();
					break;
				case 1:
					SyncShapePermeableY();
					break;
				case 2:
					SyncShapePermeablePlace();
					break;
				case 3:
					SyncShapeFixedCode();
					break;
				case 4:
					SyncShapePlowCode();
					break;
				case 5:
					SyncShapeRouteStyle();
					break;
				case 6:
					SyncConFixedCode();
					break;
				case 7:
					SyncConLineJumpCode();
					break;
				case 8:
					SyncConLineJumpStyle();
					break;
				case 9:
					SyncConLineJumpDirX();
					break;
				case 10:
					SyncConLineJumpDirY();
					break;
				case 11:
					SyncShapePlaceFlip();
					break;
				case 12:
					SyncConLineRouteExt();
					break;
				case 13:
					SyncShapeSplit();
					break;
				case 14:
					SyncShapeSplittable();
					break;
				// Indices 15 to 17 fill Relationships, DisplayLevel and ShapePlaceStyle.
				// WriteAllFields passes none of these three names.
				case 15:
					SyncRelationships();
					break;
				case 16:
					SyncDisplayLevel();
					break;
				case 17:
					SyncShapePlaceStyle();
					break;
			}
		}
	}

	protected override void WriteAllFields()
	{
		// The calls follow indices 0 to 14 of the read table. Each writes the cell that the reader
		// fills for the same name. For example, the index 0 name is read by SyncShapePermeableX
		// and written here from ShapePermeableX, through the overload called SyncShapePlaceStyle.
		SyncShapePlaceStyle(StringTable.GetString2(-231441394));
		SyncRelationships(StringTable.GetString2(-231441388));
		SyncDisplayLevel(StringTable.GetString2(-231441182));
		SyncShapePermeableX(StringTable.GetString2(-231441212));
		SyncShapePermeableY(StringTable.GetString2(-231441199));
		SyncShapePermeablePlace(StringTable.GetString2(-231441219));
		SyncShapeFixedCode(StringTable.GetString2(-231441269));
		SyncShapePlowCode(StringTable.GetString2(-231441258));
		SyncShapeRouteStyle(StringTable.GetString2(-231441540));
		SyncConFixedCode(StringTable.GetString2(-231441589));
		SyncConLineJumpCode(StringTable.GetString2(-231441583));
		SyncConLineJumpStyle(StringTable.GetString2(-231441601));
		SyncConLineJumpDirX(StringTable.GetString2(-231441646));
		SyncConLineJumpDirY(StringTable.GetString2(-231441416));
		SyncShapePlaceFlip(StringTable.GetString2(-231441463));
	}

	protected override void LoadDelegate()
	{
		// ReadBool gets the current Del as its second argument, and Del is reassigned from
		// whatever that call returns.
		m_layout.Del = GetReader().ReadBool(StringTable.GetString2(-231419205), m_layout.Del);
	}

	protected override void SaveDelegate()
	{
		GetWriter().WriteBool(StringTable.GetString2(-231419205), m_layout.Del);
	}

	public void SyncShapePlaceStyle()
	{
		// Enum-backed cells are read in two steps. SyncCell fills the unit part, then
		// ReadEnumValue supplies the integer that is cast to the enum. The cast does no range
		// check, so an undefined integer is stored as it is.
		this.SyncCell(m_layout.ShapePlaceStyle.Ufe);
		m_layout.ShapePlaceStyle.Value = (ShapePlaceStyleValue)GetReader().ReadEnumValue();
	}

	public void SyncRelationships()
	{
		// Plain cells need only one SyncCell call, with no separate enum value.
		this.SyncCell(m_layout.Relationships);
	}

	public void SyncDisplayLevel()
	{
		this.SyncCell(m_layout.DisplayLevel);
	}

	public void SyncShapePermeableX()
	{
		this.SyncCell(m_layout.ShapePermeableX);
	}

	public void SyncShapePermeableY()
	{
		this.SyncCell(m_layout.ShapePermeableY);
	}

	public void SyncShapePermeablePlace()
	{
		this.SyncCell(m_layout.ShapePermeablePlace);
	}

	public void SyncShapeFixedCode()
	{
		this.SyncCell(m_layout.ShapeFixedCode.Ufe);
		m_layout.ShapeFixedCode.Value = (ShapeFixedCodeValue)GetReader().ReadEnumValue();
	}

	public void SyncShapePlowCode()
	{
		this.SyncCell(m_layout.ShapePlowCode.Ufe);
		m_layout.ShapePlowCode.Value = (ShapePlowCodeValue)GetReader().ReadEnumValue();
	}

	public void SyncShapeRouteStyle()
	{
		this.SyncCell(m_layout.ShapeRouteStyle.Ufe);
		m_layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)GetReader().ReadEnumValue();
	}

	public void SyncConFixedCode()
	{
		this.SyncCell(m_layout.ConFixedCode.Ufe);
		m_layout.ConFixedCode.Value = (ConFixedCodeValue)GetReader().ReadEnumValue();
	}

	public void SyncConLineJumpCode()
	{
		this.SyncCell(m_layout.ConLineJumpCode.Ufe);
		m_layout.ConLineJumpCode.Value = (ConLineJumpCodeValue)GetReader().ReadEnumValue();
	}

	public void SyncConLineJumpStyle()
	{
		this.SyncCell(m_layout.ConLineJumpStyle.Ufe);
		m_layout.ConLineJumpStyle.Value = (ConLineJumpStyleValue)GetReader().ReadEnumValue();
	}

	public void SyncConLineJumpDirX()
	{
		this.SyncCell(m_layout.ConLineJumpDirX.Ufe);
		m_layout.ConLineJumpDirX.Value = (ConLineJumpDirXValue)GetReader().ReadEnumValue();
	}

	public void SyncConLineJumpDirY()
	{
		this.SyncCell(m_layout.ConLineJumpDirY.Ufe);
		m_layout.ConLineJumpDirY.Value = (ConLineJumpDirYValue)GetReader().ReadEnumValue();
	}

	public void SyncShapePlaceFlip()
	{
		this.SyncCell(m_layout.ShapePlaceFlip.Ufe);
		m_layout.ShapePlaceFlip.Value = (ShapePlaceFlipValue)GetReader().ReadEnumValue();
	}

	public void SyncConLineRouteExt()
	{
		this.SyncCell(m_layout.ConLineRouteExt.Ufe);
		// Index 12 on read; written by the SyncConLineJumpDirX overload.
		m_layout.ConLineRouteExt.Value = (ConLineRouteExtValue)GetReader().ReadEnumValue();
	}

	public void SyncShapeSplit()
	{
		// Index 13 on read; written by the SyncConLineJumpDirY overload.
		this.SyncCell(m_layout.ShapeSplit);
	}

	public void SyncShapeSplittable()
	{
		// Index 14 on read; written by the SyncShapePlaceFlip overload.
		this.SyncCell(m_layout.ShapeSplittable);
	}

	public void SyncShapePlaceStyle(string name)
	{
		// Writes ShapePermeableX under the given name, which WriteAllFields sets to the index 0
		// name.
		this.SyncCell(name, m_layout.ShapePermeableX);
	}

	public void SyncRelationships(string name)
	{
		// Writes ShapePermeableY, which is the index 1 name.
		this.SyncCell(name, m_layout.ShapePermeableY);
	}

	public void SyncDisplayLevel(string name)
	{
		// Writes ShapePermeablePlace, which is the index 2 name.
		this.SyncCell(name, m_layout.ShapePermeablePlace);
	}

	public void SyncShapePermeableX(string name)
	{
		// Writes ShapeFixedCode (index 3) as its unit cell plus the enum as int, the reverse of
		// the two-step read.
		this.SyncCell(name, m_layout.ShapeFixedCode.Ufe, (int)m_layout.ShapeFixedCode.Value);
	}

	public void SyncShapePermeableY(string name)
	{
		// Writes ShapePlowCode, which is index 3 plus one, index 4.
		this.SyncCell(name, m_layout.ShapePlowCode.Ufe, (int)m_layout.ShapePlowCode.Value);
	}

	public void SyncShapePermeablePlace(string name)
	{
		// Writes ShapeRouteStyle, index 5.
		this.SyncCell(name, m_layout.ShapeRouteStyle.Ufe, (int)m_layout.ShapeRouteStyle.Value);
	}

	public void SyncShapeFixedCode(string name)
	{
		// Writes ConFixedCode, index 6.
		this.SyncCell(name, m_layout.ConFixedCode.Ufe, (int)m_layout.ConFixedCode.Value);
	}

	public void SyncShapePlowCode(string name)
	{
		// Writes ConLineJumpCode, index 7.
		this.SyncCell(name, m_layout.ConLineJumpCode.Ufe, (int)m_layout.ConLineJumpCode.Value);
	}

	public void SyncShapeRouteStyle(string name)
	{
		// Writes ConLineJumpStyle, index 8.
		this.SyncCell(name, m_layout.ConLineJumpStyle.Ufe, (int)m_layout.ConLineJumpStyle.Value);
	}

	public void SyncConFixedCode(string name)
	{
		// Writes ConLineJumpDirX, index 9.
		this.SyncCell(name, m_layout.ConLineJumpDirX.Ufe, (int)m_layout.ConLineJumpDirX.Value);
	}

	public void SyncConLineJumpCode(string name)
	{
		// Writes ConLineJumpDirY, index 10.
		this.SyncCell(name, m_layout.ConLineJumpDirY.Ufe, (int)m_layout.ConLineJumpDirY.Value);
	}

	public void SyncConLineJumpStyle(string name)
	{
		// Writes ShapePlaceFlip, index 11.
		this.SyncCell(name, m_layout.ShapePlaceFlip.Ufe, (int)m_layout.ShapePlaceFlip.Value);
	}

	public void SyncConLineJumpDirX(string name)
	{
		// Writes ConLineRouteExt, index 12.
		this.SyncCell(name, m_layout.ConLineRouteExt.Ufe, (int)m_layout.ConLineRouteExt.Value);
	}

	public void SyncConLineJumpDirY(string name)
	{
		// Writes the plain ShapeSplit cell, index 13, with no enum value.
		this.SyncCell(name, m_layout.ShapeSplit);
	}

	public void SyncShapePlaceFlip(string name)
	{
		// Writes the plain ShapeSplittable cell, index 14, the last name WriteAllFields emits.
		this.SyncCell(name, m_layout.ShapeSplittable);
	}
}
