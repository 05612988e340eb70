/// <summary>
/// Wraps the node reached through aofr() and exposes three of its entries as an array, a dictionary
/// and a lazily built ContentStream, while every Evaluate overload reports zero width. Construction
/// calls aofn() and passes the object to vxg when __ncdf635ab15d67b71926cb531() is null or its
/// value is empty.
/// </summary>
internal sealed class ModelPageSource : ConfigNode, rsy, kxg, FontInfo, Host, IPdfValue, FormContext
{
	public ModelPageSource(Host document) : base(document)
	{
		this.aofn();
		if (this.__ncdf635ab15d67b71926cb531() == null || this.__ncdf635ab15d67b71926cb531().__nb38f7ed8af0cc22009c6f7bb() == string.Empty)
		{
			vxg.ffjl(document.__n2788f2a18d7ef462c4acc16a()).ffjm(this);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public EntryList PrimaryModel()
	{
		return this.aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319943975)).GetArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public PdfDictionary AuxiliaryDictionary()
	{
		return this.aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319943960)).GetDictionary();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ContentStream CachedSource()
	{
		// The stream is built once from the dictionary under its key and then reused; while the
		// key is absent, null is returned and the check repeats on the next call.
		if (this.cachedSource == null && this.aofr().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319943944)))
		{
			this.cachedSource = CurveFactory.dvye(this.aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319943944)).GetDictionary());
		}
		return this.cachedSource;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void IsEnabled(bool value)
	{
	}

	public override double Evaluate(FontProgram font, double fontSize)
	{
		return 0.0;
	}

	public override double Evaluate(FontProgram font, double fontSize, out PageRect[] glyphBoxes)
	{
		// Glyph box arrays are sized to the glyph count, range length or text length, but their
		// entries keep default values.
		glyphBoxes = new PageRect[font.__n7902e1504cb0f43bf0ea5045().Length];
		return 0.0;
	}

	public override void Evaluate(FontProgram font, double fontSize, out double width, out double scaledSize, out PageRect[] glyphBoxes, out bool complete, bool measureOnly)
	{
		// The combined overload reports the font size unchanged and complete as true, taking width
		// and boxes from the two-argument overload.
		scaledSize = fontSize;
		complete = true;
		width = this.Evaluate(font, fontSize, out glyphBoxes);
	}

	public override double Evaluate(FontProgram font, int first, int last, double fontSize)
	{
		return 0.0;
	}

	public override double Evaluate(FontProgram font, int first, int last, double fontSize, out PageRect[] glyphBoxes)
	{
		// Both ends are included: first 2 and last 5 give 4 entries.
		glyphBoxes = new PageRect[last - first + 1];
		return 0.0;
	}

	public override double Evaluate(string text, double fontSize)
	{
		return 0.0;
	}

	public override double Evaluate(string text, double fontSize, out PageRect[] glyphBoxes)
	{
		glyphBoxes = new PageRect[text.Length];
		return 0.0;
	}

	public override double Evaluate(FontProgram font, int first, int last, double fontSize, out PageRect[] glyphBoxes, bool adjust)
	{
		return this.Evaluate(font, first, last, fontSize, out glyphBoxes);
	}

	internal override void Attach(Host host)
	{
	}

	private ContentStream cachedSource;
}
