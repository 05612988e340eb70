/*
 * Fills the cells of a Layout by name. ApplyCell looks the name up in a shared table that maps 18
 * cell names to case numbers, and each case calls one Apply method. Some cells go through
 * ApplyValue; the others first pass the cell's Ufe to ApplyFormulaError and then set an enum Value
 * from an integer read through GetSource().dsr. RegisterCells pairs the same 18 names with
 * MethodInvoker objects, as a second way to reach handlers by name.
 */
using Aspose.Diagram;
using System.Collections.Generic;

internal sealed class LayoutCellWriter : ProcessorBase
{
	/// <summary>
	/// The target layout; every Apply method writes into one of its cells.
	/// </summary>
	private Layout layout;

	/// <summary>
	/// The layout is kept for the Apply methods, and the base receives source.aefd() and the mapper
	/// unchanged.
	/// </summary>
	public LayoutCellWriter(Layout source, DisposableBase objMapper) : base(source.aefd(), objMapper)
	{
		this.layout = source;
	}

	/// <summary>
	/// A null cellName or a name missing from the table does nothing: no exception is thrown and no
	/// cell changes.
	/// </summary>
	public void ApplyCell(string cellName)
	{
		string temp;
		if ((temp = cellName) != null)
		{

            // The table is static on LookupTables, so the first call builds it and every later
            // call and instance reuses it. Its 18 keys must be distinct, because the collection
            // initializer calls Add, which throws on a duplicate key.
            if (LookupTables.LookupTable064 == null)
            {
                var dictionary = new Dictionary<string, int>(18)
                {
                    {StringTable.GetString2(-231441394), 0 },
                    {StringTable.GetString2(-231441388), 1 },
                    {StringTable.GetString2(-231441182), 2 },
                    {StringTable.GetString2(-231441212), 3 },
                    {StringTable.GetString2(-231441199), 4 },
                    {StringTable.GetString2(-231441219), 5 },
                    {StringTable.GetString2(-231441269), 6 },
                    {StringTable.GetString2(-231441258), 7 },
                    {StringTable.GetString2(-231441540), 8 },
                    {StringTable.GetString2(-231441589), 9 },
                    {StringTable.GetString2(-231441583), 10 },
                    {StringTable.GetString2(-231441601), 11 },
                    {StringTable.GetString2(-231441646), 12 },
                    {StringTable.GetString2(-231441416), 13 },
                    {StringTable.GetString2(-231441463), 14 },
                    {StringTable.GetString2(-231441660), 15 },
                    {StringTable.GetString2(-231441502), 16 },
                    {StringTable.GetString2(-231441449), 17 },
                };
                LookupTables.LookupTable064 = dictionary;
            }
            int val;
            // For example, the name stored with value 7 reaches case 7 and so
            // ApplyConLineJumpCode. The numbers here must stay in step with the switch below.
            if (LookupTables.LookupTable064.TryGetValue(temp, out val))
            {
                // Each case number must match the value given to its name in the table; changing
                // one side alone sends a name to the wrong cell.
                switch (val)
                {
                    case 0:
                        ApplyShapePermeableX();
                        break;
                    case 1:
                        ApplyShapePermeableY();
                        break;
                    case 2:
                        ApplyShapePermeablePlace();
                        break;
                    case 3:
                        ApplyShapeFixedCode();
                        break;
                    case 4:
                        ApplyShapePlowCode();
                        break;
                    case 5:
                        ApplyShapeRouteStyle();
                        break;
                    case 6:
                        ApplyConFixedCode();
                        break;
                    case 7:
                        ApplyConLineJumpCode();
                        break;
                    case 8:
                        ApplyConLineJumpStyle();
                        break;
                    case 9:
                        ApplyConLineJumpDirX();
                        break;
                    case 10:
                        ApplyConLineJumpDirY();
                        break;
                    case 11:
                        ApplyShapePlaceFlip();
                        break;
                    case 12:
                        ApplyConLineRouteExt();
                        break;
                    case 13:
                        ApplyShapeSplit();
                        break;
                    case 14:
                        ApplyShapeSplittable();
                        break;
                    case 15:
                        ApplyShapePlaceStyle();
                        break;
                    case 16:
                        ApplyRelationships();
                        break;
                    case 17:
                        ApplyDisplayLevel();
                        break;
                    // Reached only if the table gains a value outside 0 to 17, since every current
                    // value has a case.
                    default:
                        break;
                }
            }
        }
	}

	/// <summary>
	/// Registers the same 18 cell names, in the same order as the table, each with one
	/// MethodInvoker built from this instance and a second string id. Keep this list and ApplyCell
	/// in step when adding a cell.
	/// </summary>
	protected void RegisterCells()
	{
		GetOptions().Register(StringTable.GetString2(-231441394), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373439)) });
		GetOptions().Register(StringTable.GetString2(-231441388), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373717)) });
		GetOptions().Register(StringTable.GetString2(-231441182), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373747)) });
		GetOptions().Register(StringTable.GetString2(-231441212), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373741)) });
		GetOptions().Register(StringTable.GetString2(-231441199), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373772)) });
		GetOptions().Register(StringTable.GetString2(-231441219), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373796)) });
		GetOptions().Register(StringTable.GetString2(-231441269), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373594)) });
		GetOptions().Register(StringTable.GetString2(-231441258), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373619)) });
		GetOptions().Register(StringTable.GetString2(-231441540), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373609)) });
		GetOptions().Register(StringTable.GetString2(-231441589), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373638)) });
		GetOptions().Register(StringTable.GetString2(-231441583), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373668)) });
		GetOptions().Register(StringTable.GetString2(-231441601), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373978)) });
		GetOptions().Register(StringTable.GetString2(-231441646), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231374001)) });
		GetOptions().Register(StringTable.GetString2(-231441416), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373999)) });
		GetOptions().Register(StringTable.GetString2(-231441463), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231374018)) });
		GetOptions().Register(StringTable.GetString2(-231441660), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231374080)) });
		GetOptions().Register(StringTable.GetString2(-231441502), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373846)) });
		GetOptions().Register(StringTable.GetString2(-231441449), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373838)) });
	}

	/// <summary>
	/// This value cell goes straight through ApplyValue, with no formula error step and no enum
	/// cast.
	/// </summary>
	public void ApplyShapePermeableX()
	{
		ApplyValue(layout.ShapePermeableX);
	}

	public void ApplyShapePermeableY()
	{
		ApplyValue(layout.ShapePermeableY);
	}

	public void ApplyShapePermeablePlace()
	{
		ApplyValue(layout.ShapePermeablePlace);
	}

	/// <summary>
	/// The pattern used by every enum cell: ApplyFormulaError on the cell's Ufe first, then dsr
	/// with a shared key string and int.MinValue as the second argument. The result is cast to int
	/// and then to the enum. An enum cast does no range check, so the cell can hold an undefined
	/// value such as int.MinValue.
	/// </summary>
	public void ApplyShapeFixedCode()
	{
		ApplyFormulaError(layout.ShapeFixedCode.Ufe);
		layout.ShapeFixedCode.Value = (ShapeFixedCodeValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	/// <summary>
	/// Same enum pattern as ApplyShapeFixedCode, writing into ShapePlowCode.
	/// </summary>
	public void ApplyShapePlowCode()
	{
		ApplyFormulaError(layout.ShapePlowCode.Ufe);
		layout.ShapePlowCode.Value = (ShapePlowCodeValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyShapeRouteStyle()
	{
		ApplyFormulaError(layout.ShapeRouteStyle.Ufe);
		// Same pattern; the key string passed to dsr is the same one used for every enum cell.
		layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConFixedCode()
	{
		ApplyFormulaError(layout.ConFixedCode.Ufe);
		// Same enum pattern, applied to the connector cell ConFixedCode.
		layout.ConFixedCode.Value = (ConFixedCodeValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConLineJumpCode()
	{
		ApplyFormulaError(layout.ConLineJumpCode.Ufe);
		layout.ConLineJumpCode.Value = (ConLineJumpCodeValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConLineJumpStyle()
	{
		ApplyFormulaError(layout.ConLineJumpStyle.Ufe);
		layout.ConLineJumpStyle.Value = (ConLineJumpStyleValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConLineJumpDirX()
	{
		ApplyFormulaError(layout.ConLineJumpDirX.Ufe);
		// The X and Y jump directions are separate cells, each filled by its own call with the
		// same key string.
		layout.ConLineJumpDirX.Value = (ConLineJumpDirXValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConLineJumpDirY()
	{
		ApplyFormulaError(layout.ConLineJumpDirY.Ufe);
		layout.ConLineJumpDirY.Value = (ConLineJumpDirYValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyShapePlaceFlip()
	{
		ApplyFormulaError(layout.ShapePlaceFlip.Ufe);
		layout.ShapePlaceFlip.Value = (ShapePlaceFlipValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyConLineRouteExt()
	{
		ApplyFormulaError(layout.ConLineRouteExt.Ufe);
		// Same enum pattern; the integer read is cast to ConLineRouteExtValue without validation.
		layout.ConLineRouteExt.Value = (ConLineRouteExtValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	/// <summary>
	/// Like the permeable cells, ShapeSplit and ShapeSplittable take the ApplyValue path.
	/// </summary>
	public void ApplyShapeSplit()
	{
		ApplyValue(layout.ShapeSplit);
	}

	public void ApplyShapeSplittable()
	{
		ApplyValue(layout.ShapeSplittable);
	}

	public void ApplyShapePlaceStyle()
	{
		ApplyFormulaError(layout.ShapePlaceStyle.Ufe);
		// ShapePlaceStyle is the last of the enum cells that use the formula error and cast
		// pattern.
		layout.ShapePlaceStyle.Value = (ShapePlaceStyleValue)(int)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyRelationships()
	{
		// Relationships and DisplayLevel, the last two table entries, also use ApplyValue.
		ApplyValue(layout.Relationships);
	}

	public void ApplyDisplayLevel()
	{
		ApplyValue(layout.DisplayLevel);
	}
}
