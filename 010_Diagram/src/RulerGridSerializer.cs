/*
 * Reads and writes the ten cells of a RulerGrid plus its Del flag: ruler density and origin, and
 * grid density, spacing and origin, each for X and Y. BuildChildEntries registers a pair of named
 * methods for each cell's element name in the HandlerRegistry from abar(). ReadChildElements loops
 * over tokens from abap() and dispatches by name through a dictionary built on first use.
 * WriteChildElements emits all ten cells in a fixed order. The four density cells carry an enum
 * value alongside their Ufe formula, while origin and spacing cells are passed whole to fuq.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class RulerGridSerializer : ki
	{
		/// <summary>
		/// The RulerGrid being serialized: every read method writes into it, and every write method
		/// reads from it.
		/// </summary>
		private RulerGrid rulerGrid;

		public RulerGridSerializer(RulerGrid e, DisposableBase2 f)
			: base(e.afep(), f)
		{
			rulerGrid = e;
		}

		/// <summary>
		/// Each of the ten Register calls pairs one element name with two MethodInvoker objects
		/// built from this instance and a table string. The names and their order match those used
		/// in ReadChildElements and WriteChildElements.
		/// </summary>
		protected override void BuildChildEntries()
		{
			HandlerRegistry obj = abar();
			string name = StringTable.GetString2(-231440715);
			MethodInvoker[] pars = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289192)),
				new MethodInvoker(this, StringTable.GetString2(-231289418))
			};
			obj.Register(name, pars);
			HandlerRegistry obj2 = abar();
			string name2 = StringTable.GetString2(-231440767);
			MethodInvoker[] pars2 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289504)),
				new MethodInvoker(this, StringTable.GetString2(-231289442))
			};
			obj2.Register(name2, pars2);
			HandlerRegistry obj3 = abar();
			string name3 = StringTable.GetString2(-231441043);
			MethodInvoker[] pars3 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289528)),
				new MethodInvoker(this, StringTable.GetString2(-231289754))
			};
			obj3.Register(name3, pars3);
			HandlerRegistry obj4 = abar();
			string name4 = StringTable.GetString2(-231441032);
			MethodInvoker[] pars4 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289513)),
				new MethodInvoker(this, StringTable.GetString2(-231289779))
			};
			obj4.Register(name4, pars4);
			HandlerRegistry obj5 = abar();
			string name5 = StringTable.GetString2(-231441077);
			MethodInvoker[] pars5 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289538)),
				new MethodInvoker(this, StringTable.GetString2(-231289772))
			};
			obj5.Register(name5, pars5);
			HandlerRegistry obj6 = abar();
			string name6 = StringTable.GetString2(-231441066);
			MethodInvoker[] pars6 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289595)),
				new MethodInvoker(this, StringTable.GetString2(-231289821))
			};
			obj6.Register(name6, pars6);
			HandlerRegistry obj7 = abar();
			string name7 = StringTable.GetString2(-231441119);
			MethodInvoker[] pars7 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289364)),
				new MethodInvoker(this, StringTable.GetString2(-231289846))
			};
			obj7.Register(name7, pars7);
			HandlerRegistry obj8 = abar();
			string name8 = StringTable.GetString2(-231441140);
			MethodInvoker[] pars8 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289349)),
				new MethodInvoker(this, StringTable.GetString2(-231289839))
			};
			obj8.Register(name8, pars8);
			HandlerRegistry obj9 = abar();
			string name9 = StringTable.GetString2(-231441121);
			MethodInvoker[] pars9 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289406)),
				new MethodInvoker(this, StringTable.GetString2(-231289608))
			};
			obj9.Register(name9, pars9);
			HandlerRegistry obj10 = abar();
			string name10 = StringTable.GetString2(-231440919);
			MethodInvoker[] pars10 = new MethodInvoker[2]
			{
				new MethodInvoker(this, StringTable.GetString2(-231289432)),
				new MethodInvoker(this, StringTable.GetString2(-231289658))
			};
			obj10.Register(name10, pars10);
		}

		protected override void ReadChildElements()
		{
			TokenReader map = new TokenReader();
			// Loops while eyo fills map under the table-supplied name; the increment step creates
			// a new TokenReader so no state carries over between passes.
			for (; abap().eyo(map, StringTable.GetString2(-231394416)); map = new TokenReader())
			{
				string textual;
				// Tokens for which ooh() returns null are skipped without reading anything.
				if ((textual = map.ooh()) != null)
				{
					int value;
					// The name-to-case dictionary is built once and cached in the static
					// LookupTables.acae, mapping the ten registered names to 0 through 9.
					if (LookupTables.acae == null)
					{
						Dictionary<string, int> obj = new Dictionary<string, int>(10);
						obj.Add(StringTable.GetString2(-231440715), 0);
						obj.Add(StringTable.GetString2(-231440767), 1);
						obj.Add(StringTable.GetString2(-231441043), 2);
						obj.Add(StringTable.GetString2(-231441032), 3);
						obj.Add(StringTable.GetString2(-231441077), 4);
						obj.Add(StringTable.GetString2(-231441066), 5);
						obj.Add(StringTable.GetString2(-231441119), 6);
						obj.Add(StringTable.GetString2(-231441140), 7);
						obj.Add(StringTable.GetString2(-231441121), 8);
						obj.Add(StringTable.GetString2(-231440919), 9);
						LookupTables.acae = obj;
					}
					// A token name that is not one of the ten keys falls through without reading
					// anything.
					if (LookupTables.acae.TryGetValue(textual, out value))
					{
						switch (value)
						{
						case 0:
							ReadXRulerDensity();
							break;
						case 1:
							ReadYRulerDensity();
							break;
						case 2:
							ReadXRulerOrigin();
							break;
						case 3:
							ReadYRulerOrigin();
							break;
						case 4:
							ReadXGridDensity();
							break;
						case 5:
							ReadYGridDensity();
							break;
						case 6:
							ReadXGridSpacing();
							break;
						case 7:
							ReadYGridSpacing();
							break;
						case 8:
							ReadXGridOrigin();
							break;
						case 9:
							ReadYGridOrigin();
							break;
						}
					}
				}
			}
		}

		protected override void WriteChildElements()
		{
			// Writes the cells in the same order as the dictionary indices: X then Y for ruler
			// density, ruler origin, grid density, grid spacing and grid origin.
			WriteXRulerDensity(StringTable.GetString2(-231440715));
			WriteYRulerDensity(StringTable.GetString2(-231440767));
			WriteXRulerOrigin(StringTable.GetString2(-231441043));
			WriteYRulerOrigin(StringTable.GetString2(-231441032));
			WriteXGridDensity(StringTable.GetString2(-231441077));
			WriteYGridDensity(StringTable.GetString2(-231441066));
			WriteXGridSpacing(StringTable.GetString2(-231441119));
			WriteYGridSpacing(StringTable.GetString2(-231441140));
			WriteXGridOrigin(StringTable.GetString2(-231441121));
			WriteYGridOrigin(StringTable.GetString2(-231440919));
		}

		protected override void ReadDeleteFlag()
		{
			// rulerGrid.Del is passed as eyo's second argument and then overwritten with its
			// result.
			rulerGrid.Del = abap().eyo(StringTable.GetString2(-231419205), rulerGrid.Del);
		}

		protected override void WriteDeleteFlag()
		{
			// Writes Del via snw on abaq() under the same name ReadDeleteFlag reads.
			abaq().snw(StringTable.GetString2(-231419205), rulerGrid.Del);
		}

		public void ReadXRulerDensity()
		{
			// Density cells are read in two steps: fuq receives the Ufe holder, then the integer
			// from eyv() is cast to RulerDensityValue.
			fuq(rulerGrid.XRulerDensity.Ufe);
			rulerGrid.XRulerDensity.Value = (RulerDensityValue)abap().eyv();
		}

		public void ReadYRulerDensity()
		{
			fuq(rulerGrid.YRulerDensity.Ufe);
			rulerGrid.YRulerDensity.Value = (RulerDensityValue)abap().eyv();
		}

		public void ReadXRulerOrigin()
		{
			// Origin and spacing cells are handed to fuq whole, with no separate enum value.
			fuq(rulerGrid.XRulerOrigin);
		}

		public void ReadYRulerOrigin()
		{
			fuq(rulerGrid.YRulerOrigin);
		}

		public void ReadXGridDensity()
		{
			fuq(rulerGrid.XGridDensity.Ufe);
			// Same two-step pattern as ruler density, cast to GridDensityValue instead.
			rulerGrid.XGridDensity.Value = (GridDensityValue)abap().eyv();
		}

		public void ReadYGridDensity()
		{
			fuq(rulerGrid.YGridDensity.Ufe);
			rulerGrid.YGridDensity.Value = (GridDensityValue)abap().eyv();
		}

		public void ReadXGridSpacing()
		{
			fuq(rulerGrid.XGridSpacing);
		}

		public void ReadYGridSpacing()
		{
			fuq(rulerGrid.YGridSpacing);
		}

		public void ReadXGridOrigin()
		{
			fuq(rulerGrid.XGridOrigin);
		}

		public void ReadYGridOrigin()
		{
			fuq(rulerGrid.YGridOrigin);
		}

		public void WriteXRulerDensity(string e)
		{
			// Passes the element name, the Ufe formula and the enum as an int to the
			// three-argument fuq overload.
			fuq(e, rulerGrid.XRulerDensity.Ufe, (int)rulerGrid.XRulerDensity.Value);
		}

		public void WriteYRulerDensity(string e)
		{
			fuq(e, rulerGrid.YRulerDensity.Ufe, (int)rulerGrid.YRulerDensity.Value);
		}

		public void WriteXRulerOrigin(string e)
		{
			// Origin and spacing cells use the two-argument overload and pass the whole cell.
			fuq(e, rulerGrid.XRulerOrigin);
		}

		public void WriteYRulerOrigin(string e)
		{
			fuq(e, rulerGrid.YRulerOrigin);
		}

		public void WriteXGridDensity(string e)
		{
			// GridDensityValue is written as its underlying int, mirroring the cast in
			// ReadXGridDensity.
			fuq(e, rulerGrid.XGridDensity.Ufe, (int)rulerGrid.XGridDensity.Value);
		}

		public void WriteYGridDensity(string e)
		{
			fuq(e, rulerGrid.YGridDensity.Ufe, (int)rulerGrid.YGridDensity.Value);
		}

		public void WriteXGridSpacing(string e)
		{
			fuq(e, rulerGrid.XGridSpacing);
		}

		public void WriteYGridSpacing(string e)
		{
			fuq(e, rulerGrid.YGridSpacing);
		}

		public void WriteXGridOrigin(string e)
		{
			fuq(e, rulerGrid.XGridOrigin);
		}

		public void WriteYGridOrigin(string e)
		{
			fuq(e, rulerGrid.YGridOrigin);
		}
	}
