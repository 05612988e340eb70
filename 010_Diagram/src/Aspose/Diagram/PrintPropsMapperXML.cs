/*
 * Maps the print-setup cells of a PrintProps object to and from XML through an IASWriter helper.
 * FillKeyFunc fills the keyFunc table so that each element name has a two-entry handler array: the
 * first entry loads that cell and the second writes it under the element name it is given. Every
 * handler reads or writes the PrintProps held in m_PrintProps. The Del flag is carried as an
 * attribute of the enclosing element, not as a child. Fourteen cells go through the base Load and
 * Save as a SimpleValue, and page orientation is handled as a UnitValue with an enum value.
 */
namespace Aspose.Diagram
{
	internal class PrintPropsMapperXML: PrintPropsMapper
	{
		/// <summary>
		/// The PrintProps passed to the constructor. The base constructor is given
		/// printprops.ToPrintProps() instead, and every handler in this class works only through
		/// this field.
		/// </summary>
		PrintProps m_PrintProps = null;

		/// <summary>
		/// m_PrintProps is assigned only after the base constructor has returned, so none of the
		/// handlers below may run during base construction.
		/// </summary>
		public PrintPropsMapperXML(PrintProps printprops, IASWriter xmlHelper)
			:base(printprops.ToPrintProps(),xmlHelper )
		{
			m_PrintProps = printprops;
		}

		/// <summary>
		/// Each entry pairs one cell's load handler with its save handler, in that order. Fifteen
		/// cells are registered, so adding a cell needs a Load method, a Save method and an entry
		/// here.
		/// </summary>
		protected override void FillKeyFunc()
		{
			this.keyFunc["PageLeftMargin"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPageLeftMargin),
				new KeyFuncHandler(this.SavePageLeftMargin)
			};

			this.keyFunc["PageRightMargin"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPageRightMargin),
				new KeyFuncHandler(this.SavePageRightMargin)
			};

			this.keyFunc["PageTopMargin"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPageTopMargin),
				new KeyFuncHandler(this.SavePageTopMargin)
			};

			this.keyFunc["PageBottomMargin"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPageBottomMargin),
				new KeyFuncHandler(this.SavePageBottomMargin)
			};

			this.keyFunc["ScaleX"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadScaleX),
				new KeyFuncHandler(this.SaveScaleX)
			};

			this.keyFunc["ScaleY"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadScaleY),
				new KeyFuncHandler(this.SaveScaleY)
			};

			this.keyFunc["PagesX"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPagesX),
				new KeyFuncHandler(this.SavePagesX)
			};

			this.keyFunc["PagesY"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPagesY),
				new KeyFuncHandler(this.SavePagesY)
			};

			this.keyFunc["CenterX"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadCenterX),
				new KeyFuncHandler(this.SaveCenterX)
			};

			this.keyFunc["CenterY"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadCenterY),
				new KeyFuncHandler(this.SaveCenterY)
			};

			this.keyFunc["OnPage"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadOnPage),
				new KeyFuncHandler(this.SaveOnPage)
			};

			this.keyFunc["PrintGrid"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPrintGrid),
				new KeyFuncHandler(this.SavePrintGrid)
			};

			this.keyFunc["PrintPageOrientation"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPrintPageOrientation),
				new KeyFuncHandler(this.SavePrintPageOrientation)
			};

			this.keyFunc["PaperKind"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPaperKind),
				new KeyFuncHandler(this.SavePaperKind)
			};

			this.keyFunc["PaperSource"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadPaperSource),
				new KeyFuncHandler(this.SavePaperSource)
			};

		}

		/// <summary>
		/// The current Del value is passed as the fallback, which gives the helper a value to
		/// return when the attribute is missing.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_PrintProps.Del = xmlHelper.ReadAttributeBool("Del", m_PrintProps.Del);
		}

		/// <summary>
		/// Writes Del back under the same attribute name that ReadAttributes reads, so a load
		/// followed by a save keeps the flag.
		/// </summary>
		protected override void SaveAttributes()
		{
			xmlHelper.SaveAttribIfNotDefault("Del", m_PrintProps.Del);
		}

		/// <summary>
		/// Each load handler casts its cell with as. A cell that is not a SimpleValue therefore
		/// reaches the base Load as null instead of raising a cast exception.
		/// </summary>
		public void LoadPageLeftMargin()
		{
			this.Load(m_PrintProps.PageLeftMargin as SimpleValue);
		}

		public void LoadPageRightMargin()
		{
			this.Load(m_PrintProps.PageRightMargin as SimpleValue);
		}

		public void LoadPageTopMargin()
		{
			this.Load(m_PrintProps.PageTopMargin as SimpleValue);
		}

		public void LoadPageBottomMargin()
		{
			this.Load(m_PrintProps.PageBottomMargin as SimpleValue);
		}

		public void LoadScaleX()
		{
			this.Load(m_PrintProps.ScaleX as SimpleValue);
		}

		public void LoadScaleY()
		{
			this.Load(m_PrintProps.ScaleY as SimpleValue);
		}

		public void LoadPagesX()
		{
			this.Load(m_PrintProps.PagesX as SimpleValue);
		}

		public void LoadPagesY()
		{
			this.Load(m_PrintProps.PagesY as SimpleValue);
		}

		public void LoadCenterX()
		{
			this.Load(m_PrintProps.CenterX as SimpleValue);
		}

		public void LoadCenterY()
		{
			this.Load(m_PrintProps.CenterY as SimpleValue);
		}

		public void LoadOnPage()
		{
			this.Load(m_PrintProps.OnPage as SimpleValue);
		}

		public void LoadPrintGrid()
		{
			this.Load(m_PrintProps.PrintGrid as SimpleValue);
		}

		/// <summary>
		/// The unit part is loaded first, and only then is the integer read and cast to
		/// PrintPageOrientationValue. The enum cast does not check range, so an integer that
		/// matches no member is stored unchanged. Because both lines use as, a PrintPageOrientation
		/// that is not a UnitValue makes them throw NullReferenceException.
		/// </summary>
		public void LoadPrintPageOrientation()
		{
			this.Load((m_PrintProps.PrintPageOrientation as UnitValue).Unit);
			(m_PrintProps.PrintPageOrientation as UnitValue).Value = (PrintPageOrientationValue)xmlHelper.ReadInt();
		}

		public void LoadPaperKind()
		{
			this.Load(m_PrintProps.PaperKind as SimpleValue);
		}

		public void LoadPaperSource()
		{
			this.Load(m_PrintProps.PaperSource as SimpleValue);
		}

		/// <summary>
		/// Save handlers take the element name from their caller and pass it to the base Save with
		/// the cell, so the name written depends on the caller and not on the handler.
		/// </summary>
		public void SavePageLeftMargin(string element)
		{
			this.Save(element, m_PrintProps.PageLeftMargin as SimpleValue);
		}

		public void SavePageRightMargin(string element)
		{
			this.Save(element, m_PrintProps.PageRightMargin as SimpleValue);
		}

		public void SavePageTopMargin(string element)
		{
			this.Save(element, m_PrintProps.PageTopMargin as SimpleValue);
		}

		public void SavePageBottomMargin(string element)
		{
			this.Save(element, m_PrintProps.PageBottomMargin as SimpleValue);
		}

		public void SaveScaleX(string element)
		{
			this.Save(element, m_PrintProps.ScaleX as SimpleValue);
		}

		public void SaveScaleY(string element)
		{
			this.Save(element, m_PrintProps.ScaleY as SimpleValue);
		}

		public void SavePagesX(string element)
		{
			this.Save(element, m_PrintProps.PagesX as SimpleValue);
		}

		public void SavePagesY(string element)
		{
			this.Save(element, m_PrintProps.PagesY as SimpleValue);
		}

		public void SaveCenterX(string element)
		{
			this.Save(element, m_PrintProps.CenterX as SimpleValue);
		}

		public void SaveCenterY(string element)
		{
			this.Save(element, m_PrintProps.CenterY as SimpleValue);
		}

		public void SaveOnPage(string element)
		{
			this.Save(element, m_PrintProps.OnPage as SimpleValue);
		}

		public void SavePrintGrid(string element)
		{
			this.Save(element, m_PrintProps.PrintGrid as SimpleValue);
		}

		/// <summary>
		/// Mirrors LoadPrintPageOrientation: the unit and the enum value cast to int go to the base
		/// Save. For example, a member whose underlying value is 1 is written as 1.
		/// </summary>
		public void SavePrintPageOrientation(string element)
		{
			this.Save(element, (m_PrintProps.PrintPageOrientation as UnitValue).Unit, (int)(m_PrintProps.PrintPageOrientation as UnitValue).Value);
		}

		public void SavePaperKind(string element)
		{
			this.Save(element, m_PrintProps.PaperKind as SimpleValue);
		}

		public void SavePaperSource(string element)
		{
			// PaperSource is the last registered pair. Its Save, like every other Save here,
			// writes through the SimpleValue overload of the base Save.
			this.Save(element, m_PrintProps.PaperSource as SimpleValue);
		}

	}
}
