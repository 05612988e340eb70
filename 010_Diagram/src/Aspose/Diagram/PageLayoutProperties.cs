/*
 * Maps page layout property names onto PageLayout fields and fills each field from the current
 * source node. ApplyNamedProperty looks a name up in a table shared by all instances, built on
 * first use, and calls the matching Apply method. RegisterProperties is a second route: it
 * registers the same 28 names in the handler registry from GetOptions. Each name gets a
 * MethodInvoker on this instance, named by a paired string-table entry. Each Apply method either
 * passes its field to the base ApplyValue, or passes the field's Ufe to ApplyFormulaError and then
 * reads an int from the source into the field's enum type.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
	internal sealed class PageLayoutProperties : ProcessorBase
	{
		/// <summary>
		/// Every Apply method writes to this layout. Its node is also given to the base
		/// constructor, so reads come from that node.
		/// </summary>
		private PageLayout pageLayout;
		public PageLayoutProperties(PageLayout layout, DisposableBase owner)
			: base(layout.GetNode(), owner)
		{
			this.pageLayout = layout;
		}

		/// <summary>
		/// Does nothing for a null name or for a name missing from the table. Matching is
		/// case-sensitive, because the dictionary uses the default string comparer.
		/// </summary>
		public void ApplyNamedProperty(string name)
		{
			if (name == null)
			{
				return;
			}
			// The table is built on the first call and kept in LookupTables.LookupTable067 for all
			// later calls and all instances. Its capacity of 28 equals the number of entries
			// added.
			if (LookupTables.LookupTable067 == null)
			{
				Dictionary<string, int> table = new Dictionary<string, int>(28);
				// Each name maps to its position 0 to 27, and that number picks the case in the
				// switch below. A new property needs a table entry here, a case below, and a
				// Register call in RegisterProperties that uses the same string-table id.
				table.Add(StringTable.GetString2(-231441522), 0);
				table.Add(StringTable.GetString2(-231441505), 1);
				table.Add(StringTable.GetString2(-231441816), 2);
				table.Add(StringTable.GetString2(-231441798), 3);
				table.Add(StringTable.GetString2(-231441838), 4);
				table.Add(StringTable.GetString2(-231441885), 5);
				table.Add(StringTable.GetString2(-231441908), 6);
				table.Add(StringTable.GetString2(-231441891), 7);
				table.Add(StringTable.GetString2(-231441684), 8);
				table.Add(StringTable.GetString2(-231441665), 9);
				table.Add(StringTable.GetString2(-231441717), 10);
				table.Add(StringTable.GetString2(-231441710), 11);
				table.Add(StringTable.GetString2(-231441735), 12);
				table.Add(StringTable.GetString2(-231441781), 13);
				table.Add(StringTable.GetString2(-231441771), 14);
				table.Add(StringTable.GetString2(-231442074), 15);
				table.Add(StringTable.GetString2(-231442057), 16);
				table.Add(StringTable.GetString2(-231442111), 17);
				table.Add(StringTable.GetString2(-231442093), 18);
				table.Add(StringTable.GetString2(-231442115), 19);
				table.Add(StringTable.GetString2(-231442161), 20);
				table.Add(StringTable.GetString2(-231442155), 21);
				table.Add(StringTable.GetString2(-231441949), 22);
				table.Add(StringTable.GetString2(-231441976), 23);
				table.Add(StringTable.GetString2(-231441957), 24);
				table.Add(StringTable.GetString2(-231442005), 25);
				table.Add(StringTable.GetString2(-231441994), 26);
				table.Add(StringTable.GetString2(-231441852), 27);
				LookupTables.LookupTable067 = table;
			}
			int index;
			if (!LookupTables.LookupTable067.TryGetValue(name, out index))
			{
				return;
			}
			// Example: a name stored with value 5 reaches case 5 and calls ApplyRouteStyle. A name
			// stored with 27 reaches ApplyAvoidPageBreaks. No default case is needed, because
			// every stored value has a case.
			switch (index)
			{
			case 0:
				this.ApplyResizePage();
				break;
			case 1:
				this.ApplyEnableGrid();
				break;
			case 2:
				this.ApplyDynamicsOff();
				break;
			case 3:
				this.ApplyCtrlAsInput();
				break;
			case 4:
				this.ApplyPlaceStyle();
				break;
			case 5:
				this.ApplyRouteStyle();
				break;
			case 6:
				this.ApplyPlaceDepth();
				break;
			case 7:
				this.ApplyPlowCode();
				break;
			case 8:
				this.ApplyLineJumpCode();
				break;
			case 9:
				this.ApplyLineJumpStyle();
				break;
			case 10:
				this.ApplyPageLineJumpDirX();
				break;
			case 11:
				this.ApplyPageLineJumpDirY();
				break;
			case 12:
				this.ApplyLineToNodeX();
				break;
			case 13:
				this.ApplyLineToNodeY();
				break;
			case 14:
				this.ApplyBlockSizeX();
				break;
			case 15:
				this.ApplyBlockSizeY();
				break;
			case 16:
				this.ApplyAvenueSizeX();
				break;
			case 17:
				this.ApplyAvenueSizeY();
				break;
			case 18:
				this.ApplyLineToLineX();
				break;
			case 19:
				this.ApplyLineToLineY();
				break;
			case 20:
				this.ApplyLineJumpFactorX();
				break;
			case 21:
				this.ApplyLineJumpFactorY();
				break;
			case 22:
				this.ApplyLineAdjustFrom();
				break;
			case 23:
				this.ApplyLineAdjustTo();
				break;
			case 24:
				this.ApplyPlaceFlip();
				break;
			case 25:
				this.ApplyLineRouteExt();
				break;
			case 26:
				this.ApplyPageShapeSplit();
				break;
			case 27:
				this.ApplyAvoidPageBreaks();
				break;
			}
		}

		protected void RegisterProperties()
		{
			// The first id in each pair is the same string-table id used as a key in
			// ApplyNamedProperty, in the same order. Both routes therefore cover the same property
			// names and lead to the same Apply methods. The second id names the handler invoked
			// for that property.
			this.Register(-231441522, -231392749);
			this.Register(-231441505, -231392520);
			this.Register(-231441816, -231392571);
			this.Register(-231441798, -231392557);
			this.Register(-231441838, -231392583);
			this.Register(-231441885, -231392634);
			this.Register(-231441908, -231392621);
			this.Register(-231441891, -231392904);
			this.Register(-231441684, -231392949);
			this.Register(-231441665, -231392942);
			this.Register(-231441717, -231392966);
			this.Register(-231441710, -231392995);
			this.Register(-231441735, -231392800);
			this.Register(-231441781, -231392818);
			this.Register(-231441771, -231392812);
			this.Register(-231442074, -231392863);
			this.Register(-231442057, -231392882);
			this.Register(-231442111, -231392876);
			this.Register(-231442093, -231393182);
			this.Register(-231442115, -231393208);
			this.Register(-231442161, -231393194);
			this.Register(-231442155, -231393224);
			this.Register(-231441949, -231393278);
			this.Register(-231441976, -231393045);
			this.Register(-231441957, -231393038);
			this.Register(-231442005, -231393058);
			this.Register(-231441994, -231393115);
			this.Register(-231441852, -231393138);
		}

		private void Register(int propertyKey, int methodKey)
		{
			// Each property gets a one-element handler array, holding a single MethodInvoker bound
			// to this instance. The invoker is named by the string that methodKey resolves to.
			HandlerRegistry registry = this.GetOptions();
			MethodInvoker[] handlers = new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(methodKey)) };
			registry.Register(StringTable.GetString2(propertyKey), handlers);
		}

		public void ApplyResizePage()
		{
			// Fields without an enum cast go straight to the base ApplyValue, which decides how
			// the source is read into them.
			this.ApplyValue(this.pageLayout.ResizePage);
		}

		public void ApplyEnableGrid()
		{
			this.ApplyValue(this.pageLayout.EnableGrid);
		}

		public void ApplyDynamicsOff()
		{
			this.ApplyValue(this.pageLayout.DynamicsOff);
		}

		public void ApplyCtrlAsInput()
		{
			this.ApplyValue(this.pageLayout.CtrlAsInput);
		}

		public void ApplyPlaceStyle()
		{
			// Enum fields follow one fixed order: the formula state through ApplyFormulaError
			// first, then the value read from the source. The cast to PlaceStyleValue does no
			// range check, so any int read is stored as is.
			this.ApplyFormulaError(this.pageLayout.PlaceStyle.Ufe);
			this.pageLayout.PlaceStyle.Value = (PlaceStyleValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyRouteStyle()
		{
			this.ApplyFormulaError(this.pageLayout.RouteStyle.Ufe);
			this.pageLayout.RouteStyle.Value = (RouteStyleValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPlaceDepth()
		{
			this.ApplyFormulaError(this.pageLayout.PlaceDepth.Ufe);
			this.pageLayout.PlaceDepth.Value = (PlaceDepthValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPlowCode()
		{
			this.ApplyValue(this.pageLayout.PlowCode);
		}

		public void ApplyLineJumpCode()
		{
			this.ApplyFormulaError(this.pageLayout.LineJumpCode.Ufe);
			// This follows the same pattern as ApplyPlaceStyle, with the same string-table key
			// passed to ReadInt. Only the target field and its enum type differ.
			this.pageLayout.LineJumpCode.Value = (LineJumpCodeValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyLineJumpStyle()
		{
			this.ApplyFormulaError(this.pageLayout.LineJumpStyle.Ufe);
			this.pageLayout.LineJumpStyle.Value = (LineJumpStyleValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPageLineJumpDirX()
		{
			this.ApplyFormulaError(this.pageLayout.PageLineJumpDirX.Ufe);
			// The X and Y line jump directions are separate properties with separate enum types,
			// each read on its own.
			this.pageLayout.PageLineJumpDirX.Value = (PageLineJumpDirXValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPageLineJumpDirY()
		{
			this.ApplyFormulaError(this.pageLayout.PageLineJumpDirY.Ufe);
			this.pageLayout.PageLineJumpDirY.Value = (PageLineJumpDirYValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyLineToNodeX()
		{
			// The X/Y pairs from here to LineJumpFactorY all go through ApplyValue, one property
			// at a time.
			this.ApplyValue(this.pageLayout.LineToNodeX);
		}

		public void ApplyLineToNodeY()
		{
			this.ApplyValue(this.pageLayout.LineToNodeY);
		}

		public void ApplyBlockSizeX()
		{
			this.ApplyValue(this.pageLayout.BlockSizeX);
		}

		public void ApplyBlockSizeY()
		{
			this.ApplyValue(this.pageLayout.BlockSizeY);
		}

		public void ApplyAvenueSizeX()
		{
			this.ApplyValue(this.pageLayout.AvenueSizeX);
		}

		public void ApplyAvenueSizeY()
		{
			this.ApplyValue(this.pageLayout.AvenueSizeY);
		}

		public void ApplyLineToLineX()
		{
			this.ApplyValue(this.pageLayout.LineToLineX);
		}

		public void ApplyLineToLineY()
		{
			this.ApplyValue(this.pageLayout.LineToLineY);
		}

		public void ApplyLineJumpFactorX()
		{
			this.ApplyValue(this.pageLayout.LineJumpFactorX);
		}

		public void ApplyLineJumpFactorY()
		{
			this.ApplyValue(this.pageLayout.LineJumpFactorY);
		}

		public void ApplyLineAdjustFrom()
		{
			this.ApplyFormulaError(this.pageLayout.LineAdjustFrom.Ufe);
			// LineAdjustFrom and LineAdjustTo follow the enum pattern, with their Ufe applied
			// before their value.
			this.pageLayout.LineAdjustFrom.Value = (LineAdjustFromValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyLineAdjustTo()
		{
			this.ApplyFormulaError(this.pageLayout.LineAdjustTo.Ufe);
			this.pageLayout.LineAdjustTo.Value = (LineAdjustToValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPlaceFlip()
		{
			this.ApplyFormulaError(this.pageLayout.PlaceFlip.Ufe);
			this.pageLayout.PlaceFlip.Value = (PlaceFlipValue) this.GetSource().ReadInt();
			this.pageLayout.PlaceFlip.Value = (PlaceFlipValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyLineRouteExt()
		{
			this.ApplyFormulaError(this.pageLayout.LineRouteExt.Ufe);
			// LineRouteExt uses the same keyed ReadInt, so its value is stored in the enum field
			// as read.
			this.pageLayout.LineRouteExt.Value = (LineRouteExtValue) this.GetSource().ReadInt(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void ApplyPageShapeSplit()
		{
			this.ApplyValue(this.pageLayout.PageShapeSplit);
		}

		public void ApplyAvoidPageBreaks()
		{
			this.ApplyValue(this.pageLayout.AvoidPageBreaks);
		}
	}
}
