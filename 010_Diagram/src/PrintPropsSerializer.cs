/*
 * Handles fifteen print settings of a PrintProps object by name. ApplyPrintSetting turns a setting
 * name into an index through a static table in LookupTables, then calls the matching Emit method.
 * That method passes the PrintProps property to the inherited ApplyValue. RegisterProperties
 * registers an invoker under each of the same fifteen names. Table entries, switch cases, Emit
 * methods and registrations therefore have to stay aligned. PrintPageOrientation is the only
 * setting read as an integer from the source rather than passed to ApplyValue.
 */
using Aspose.Diagram;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

internal sealed class PrintPropsSerializer : ProcessorBase
{
	private PrintProps printProps;

	public PrintPropsSerializer(PrintProps props, DisposableBase owner) : base(props.GetParentContext(), owner)
	{
		this.printProps = props;
	}

	public void ApplyPrintSetting(string name)
	{
		string key = name;
		int index;
		// A null name does nothing, and so does a name missing from the table.
		if (key != null)
		{
			// The static table is built on the first call and reused by every later call and
			// instance.
			if (LookupTables.PrintPropsIndex == null)
			{
				// Each index must equal its case label below, e.g. "ScaleX" maps to 4, which calls
				// EmitScaleX.
				Dictionary<string, int> dictionary = new Dictionary<string, int>(15);
				dictionary.Add("PageLeftMargin", 0);
				dictionary.Add("PageRightMargin", 1);
				dictionary.Add("PageTopMargin", 2);
				dictionary.Add("PageBottomMargin", 3);
				dictionary.Add("ScaleX", 4);
				dictionary.Add("ScaleY", 5);
				dictionary.Add("PagesX", 6);
				dictionary.Add("PagesY", 7);
				dictionary.Add("CenterX", 8);
				dictionary.Add("CenterY", 9);
				dictionary.Add("OnPage", 10);
				dictionary.Add("PrintGrid", 11);
				dictionary.Add("PrintPageOrientation", 12);
				dictionary.Add("PaperKind", 13);
				dictionary.Add("PaperSource", 14);
				LookupTables.PrintPropsIndex = dictionary;
			}
			// The default string comparer is case-sensitive, so "scalex" is ignored.
			if (LookupTables.PrintPropsIndex.TryGetValue(key, out index))
			{
				switch (index)
				{
				case 0:
					this.EmitPageLeftMargin();
					break;
				case 1:
					this.EmitPageRightMargin();
					break;
				case 2:
					this.EmitPageTopMargin();
					break;
				case 3:
					this.EmitPageBottomMargin();
					break;
				case 4:
					this.EmitScaleX();
					break;
				case 5:
					this.EmitScaleY();
					break;
				case 6:
					this.EmitPagesX();
					break;
				case 7:
					this.EmitPagesY();
					break;
				case 8:
					this.EmitCenterX();
					break;
				case 9:
					this.EmitCenterY();
					break;
				case 10:
					this.EmitOnPage();
					break;
				case 11:
					this.EmitPrintGrid();
					break;
				case 12:
					this.EmitPrintPageOrientation();
					break;
				case 13:
					this.EmitPaperKind();
					break;
				case 14:
					this.EmitPaperSource();
					break;
				}
			}
		}
	}

	protected void RegisterProperties()
	{
		// Each name gets one invoker on this instance, identified by the string set_ followed by
		// the name.
		this.GetOptions().Register("PageLeftMargin", new MethodInvoker[] { new MethodInvoker(this, "set_PageLeftMargin") });
		this.GetOptions().Register("PageRightMargin", new MethodInvoker[] { new MethodInvoker(this, "set_PageRightMargin") });
		this.GetOptions().Register("PageTopMargin", new MethodInvoker[] { new MethodInvoker(this, "set_PageTopMargin") });
		this.GetOptions().Register("PageBottomMargin", new MethodInvoker[] { new MethodInvoker(this, "set_PageBottomMargin") });
		this.GetOptions().Register("ScaleX", new MethodInvoker[] { new MethodInvoker(this, "set_ScaleX") });
		this.GetOptions().Register("ScaleY", new MethodInvoker[] { new MethodInvoker(this, "set_ScaleY") });
		this.GetOptions().Register("PagesX", new MethodInvoker[] { new MethodInvoker(this, "set_PagesX") });
		this.GetOptions().Register("PagesY", new MethodInvoker[] { new MethodInvoker(this, "set_PagesY") });
		this.GetOptions().Register("CenterX", new MethodInvoker[] { new MethodInvoker(this, "set_CenterX") });
		this.GetOptions().Register("CenterY", new MethodInvoker[] { new MethodInvoker(this, "set_CenterY") });
		this.GetOptions().Register("OnPage", new MethodInvoker[] { new MethodInvoker(this, "set_OnPage") });
		this.GetOptions().Register("PrintGrid", new MethodInvoker[] { new MethodInvoker(this, "set_PrintGrid") });
		this.GetOptions().Register("PrintPageOrientation", new MethodInvoker[] { new MethodInvoker(this, "set_PrintPageOrientation") });
		this.GetOptions().Register("PaperKind", new MethodInvoker[] { new MethodInvoker(this, "set_PaperKind") });
		this.GetOptions().Register("PaperSource", new MethodInvoker[] { new MethodInvoker(this, "set_PaperSource") });
	}

	/// <summary>
	/// Every Emit method except EmitPrintPageOrientation hands its PrintProps property straight to
	/// ApplyValue.
	/// </summary>
	public void EmitPageLeftMargin()
	{
		this.ApplyValue(this.printProps.PageLeftMargin);
	}

	public void EmitPageRightMargin()
	{
		this.ApplyValue(this.printProps.PageRightMargin);
	}

	public void EmitPageTopMargin()
	{
		this.ApplyValue(this.printProps.PageTopMargin);
	}

	public void EmitPageBottomMargin()
	{
		this.ApplyValue(this.printProps.PageBottomMargin);
	}

	public void EmitScaleX()
	{
		this.ApplyValue(this.printProps.ScaleX);
	}

	public void EmitScaleY()
	{
		this.ApplyValue(this.printProps.ScaleY);
	}

	public void EmitPagesX()
	{
		this.ApplyValue(this.printProps.PagesX);
	}

	public void EmitPagesY()
	{
		this.ApplyValue(this.printProps.PagesY);
	}

	public void EmitCenterX()
	{
		this.ApplyValue(this.printProps.CenterX);
	}

	public void EmitCenterY()
	{
		this.ApplyValue(this.printProps.CenterY);
	}

	public void EmitOnPage()
	{
		this.ApplyValue(this.printProps.OnPage);
	}

	public void EmitPrintGrid()
	{
		this.ApplyValue(this.printProps.PrintGrid);
	}

	public void EmitPrintPageOrientation()
	{
		// Applies the orientation's Ufe formula error first, then sets the value from the source.
		this.ApplyFormulaError(this.printProps.PrintPageOrientation.Ufe);
		// int.MinValue goes to GetInt as its second argument, and the returned int is cast to
		// PrintPageOrientationValue; an enum cast accepts any int.
		this.printProps.PrintPageOrientation.SetOrientationValue((PrintPageOrientationValue)this.GetSource().GetInt("PrintPageOrientation", int.MinValue));
	}

	public void EmitPaperKind()
	{
		this.ApplyValue(this.printProps.PaperKind);
	}

	public void EmitPaperSource()
	{
		this.ApplyValue(this.printProps.PaperSource);
	}
}
