/*
 * Binds a RulerGrid's ten ruler and grid settings to named keys. ApplyRulerSetting turns a key
 * into a code through a cached table and calls the matching Bind method. Density settings pass
 * their Ufe to ApplyFormulaError and read the integer attribute "V" as an enum value. Origin and
 * spacing settings pass the whole field to ApplyValue. BuildProperties registers each key with one
 * handler name, and the X and Y forms of a setting share that name.
 */
using Aspose.Diagram;
using System.Collections.Generic;

internal sealed class RulerGridBinder : ProcessorBase
{
	private RulerGrid rulerGrid;

	public RulerGridBinder(RulerGrid rulerGrid, DisposableBase owner)
		: base(rulerGrid.afep(), owner)
	{
		this.rulerGrid = rulerGrid;
	}

	public void ApplyRulerSetting(string qname)
	{
		string text;
		// A null key returns without doing anything, and a key not in the table also does nothing.
		if ((text = qname) != null)
		{
			// The table is built once on first use, cached in LookupTables and then shared; its
			// ten codes run from 0 to 9.
			if (LookupTables.LookupTable069 == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(10);
				dictionary.Add("XRulerDensity", 0);
				dictionary.Add("YRulerDensity", 1);
				dictionary.Add("XRulerOrigin", 2);
				dictionary.Add("YRulerOrigin", 3);
				dictionary.Add("XGridDensity", 4);
				dictionary.Add("YGridDensity", 5);
				dictionary.Add("XGridSpacing", 6);
				dictionary.Add("YGridSpacing", 7);
				dictionary.Add("XGridOrigin", 8);
				dictionary.Add("YGridOrigin", 9);
				LookupTables.LookupTable069 = dictionary;
			}

			if (LookupTables.LookupTable069.TryGetValue(text, out int value))
			{
				// Cases 0 to 8 return after their call, while case 9 leaves the switch through
				// break so that BindYGridOrigin runs after it.
				switch (value)
				{
				default:
					return;
				case 0:
					BindXRulerDensity();
					return;
				case 1:
					BindYRulerDensity();
					return;
				case 2:
					BindXRulerOrigin();
					return;
				case 3:
					BindYRulerOrigin();
					return;
				case 4:
					BindXGridDensity();
					return;
				case 5:
					BindYGridDensity();
					return;
				case 6:
					BindXGridSpacing();
					return;
				case 7:
					BindYGridSpacing();
					return;
				case 8:
					BindXGridOrigin();
					return;
				case 9:
					break;
				}
				BindYGridOrigin();
			}
		}
	}

	protected void BuildProperties()
	{
		HandlerRegistry registry = GetOptions();
		string text = "XRulerDensity";
		// X and Y keys register the same handler name, so each pair of axes shares one handler
		// name per setting.
		MethodInvoker[] e = new MethodInvoker[1] { new MethodInvoker(this, "RulerDensity") };
		registry.Register(text, e);
		HandlerRegistry registry2 = GetOptions();
		string text2 = "YRulerDensity";
		MethodInvoker[] e2 = new MethodInvoker[1] { new MethodInvoker(this, "RulerDensity") };
		registry2.Register(text2, e2);
		HandlerRegistry registry3 = GetOptions();
		string text3 = "XRulerOrigin";
		MethodInvoker[] e3 = new MethodInvoker[1] { new MethodInvoker(this, "RulerOrigin") };
		registry3.Register(text3, e3);
		HandlerRegistry registry4 = GetOptions();
		string text4 = "YRulerOrigin";
		MethodInvoker[] e4 = new MethodInvoker[1] { new MethodInvoker(this, "RulerOrigin") };
		registry4.Register(text4, e4);
		HandlerRegistry registry5 = GetOptions();
		string text5 = "XGridDensity";
		MethodInvoker[] e5 = new MethodInvoker[1] { new MethodInvoker(this, "GridDensity") };
		registry5.Register(text5, e5);
		HandlerRegistry registry6 = GetOptions();
		string text6 = "YGridDensity";
		MethodInvoker[] e6 = new MethodInvoker[1] { new MethodInvoker(this, "GridDensity") };
		registry6.Register(text6, e6);
		HandlerRegistry registry7 = GetOptions();
		string text7 = "XGridSpacing";
		MethodInvoker[] e7 = new MethodInvoker[1] { new MethodInvoker(this, "GridSpacing") };
		registry7.Register(text7, e7);
		HandlerRegistry registry8 = GetOptions();
		string text8 = "YGridSpacing";
		MethodInvoker[] e8 = new MethodInvoker[1] { new MethodInvoker(this, "GridSpacing") };
		registry8.Register(text8, e8);
		HandlerRegistry registry9 = GetOptions();
		string text9 = "XGridOrigin";
		MethodInvoker[] e9 = new MethodInvoker[1] { new MethodInvoker(this, "GridOrigin") };
		registry9.Register(text9, e9);
		HandlerRegistry registry10 = GetOptions();
		string text10 = "YGridOrigin";
		MethodInvoker[] e10 = new MethodInvoker[1] { new MethodInvoker(this, "GridOrigin") };
		registry10.Register(text10, e10);
	}

	public void BindXRulerDensity()
	{
		ApplyFormulaError(rulerGrid.XRulerDensity.Ufe);
		// A missing "V" gives int.MinValue, and the cast stores it as is because a C# enum cast
		// does not check for a defined member.
		rulerGrid.XRulerDensity.Value = (RulerDensityValue)GetSource().ReadIntAttribute("V", int.MinValue);
	}

	public void BindYRulerDensity()
	{
		ApplyFormulaError(rulerGrid.YRulerDensity.Ufe);
		rulerGrid.YRulerDensity.Value = (RulerDensityValue)GetSource().ReadIntAttribute("V", int.MinValue);
	}

	public void BindXRulerOrigin()
	{
		// Origins and spacings pass the whole field to ApplyValue instead of splitting it into Ufe
		// and value as the density binders do.
		ApplyValue(rulerGrid.XRulerOrigin);
	}

	public void BindYRulerOrigin()
	{
		ApplyValue(rulerGrid.YRulerOrigin);
	}

	public void BindXGridDensity()
	{
		ApplyFormulaError(rulerGrid.XGridDensity.Ufe);
		rulerGrid.XGridDensity.Value = (GridDensityValue)GetSource().ReadIntAttribute("V", int.MinValue);
	}

	public void BindYGridDensity()
	{
		ApplyFormulaError(rulerGrid.YGridDensity.Ufe);
		rulerGrid.YGridDensity.Value = (GridDensityValue)GetSource().ReadIntAttribute("V", int.MinValue);
	}

	public void BindXGridSpacing()
	{
		ApplyValue(rulerGrid.XGridSpacing);
	}

	public void BindYGridSpacing()
	{
		ApplyValue(rulerGrid.YGridSpacing);
	}

	public void BindXGridOrigin()
	{
		ApplyValue(rulerGrid.XGridOrigin);
	}

	public void BindYGridOrigin()
	{
		ApplyValue(rulerGrid.YGridOrigin);
	}
}
