/*
 * Writes the fifteen print settings of a PrintProps object as XML elements through an
 * XmlStreamWriter. Each setting has its own Write method, and WriteAll calls them in a fixed
 * order: four margins, two scales, two page counts, two centering flags, the on-page and grid
 * flags, orientation, paper kind and paper source. That call order is the element order in the
 * output. Doubles, ints and bools each go through their own typed writer call. Orientation alone
 * is written as a formula element that carries its Ufe alongside the value.
 */
namespace Aspose.Diagram
{
	internal sealed class PrintPropsWriter2
	{
		private PrintProps printProps;

		private XmlStreamWriter writer;

		/// <summary>
		/// Both references are stored as given, and nothing is written until WriteAll or one of the
		/// single Write methods is called.
		/// </summary>
		internal PrintPropsWriter2(Aspose.Diagram.PrintProps printProps, XmlStreamWriter writer)
		{
			this.printProps = printProps;
			this.writer = writer;
		}

		internal void WriteAll()
		{
			this.WritePageLeftMargin();
			this.WritePageRightMargin();
			this.WritePageTopMargin();
			this.WritePageBottomMargin();
			this.WriteScaleX();
			this.WriteScaleY();
			this.WritePagesX();
			this.WritePagesY();
			this.WriteCenterX();
			this.WriteCenterY();
			this.WriteOnPage();
			this.WritePrintGrid();
			this.WritePrintPageOrientation();
			this.WritePaperKind();
			this.WritePaperSource();
		}

		internal void WritePageLeftMargin()
		{
			// Margins and scales are written with the double writer, each under its own element
			// name.
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442045), this.printProps.PageLeftMargin);
		}

		internal void WritePageRightMargin()
		{
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442328), this.printProps.PageRightMargin);
		}

		internal void WritePageTopMargin()
		{
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442314), this.printProps.PageTopMargin);
		}

		internal void WritePageBottomMargin()
		{
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442366), this.printProps.PageBottomMargin);
		}

		internal void WriteScaleX()
		{
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442391), this.printProps.ScaleX);
		}

		internal void WriteScaleY()
		{
			this.writer.WriteDoubleValueElement(StringTable.GetString2(-231442370), this.printProps.ScaleY);
		}

		internal void WritePagesX()
		{
			// Page counts, paper kind and paper source use the int writer.
			this.writer.WriteIntValueElement(StringTable.GetString2(-231442381), this.printProps.PagesX);
		}

		internal void WritePagesY()
		{
			this.writer.WriteIntValueElement(StringTable.GetString2(-231442432), this.printProps.PagesY);
		}

		internal void WriteCenterX()
		{
			// The four flags use the bool writer.
			this.writer.WriteBoolValueElement(StringTable.GetString2(-231442411), this.printProps.CenterX);
		}

		internal void WriteCenterY()
		{
			this.writer.WriteBoolValueElement(StringTable.GetString2(-231442197), this.printProps.CenterY);
		}

		internal void WriteOnPage()
		{
			this.writer.WriteBoolValueElement(StringTable.GetString2(-231442183), this.printProps.OnPage);
		}

		internal void WritePrintGrid()
		{
			this.writer.WriteBoolValueElement(StringTable.GetString2(-231442226), this.printProps.PrintGrid);
		}

		internal void WritePrintPageOrientation()
		{
			// The orientation enum is cast to int and written together with its Ufe.
			this.writer.WriteFormulaElement(StringTable.GetString2(-231442210), this.printProps.PrintPageOrientation.Ufe, (int)this.printProps.PrintPageOrientation.Value);
		}

		internal void WritePaperKind()
		{
			this.writer.WriteIntValueElement(StringTable.GetString2(-231442271), this.printProps.PaperKind);
		}

		internal void WritePaperSource()
		{
			this.writer.WriteIntValueElement(StringTable.GetString2(-231442255), this.printProps.PaperSource);
		}
	}
}
