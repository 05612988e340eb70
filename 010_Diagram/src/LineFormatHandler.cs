/*
 * Reads and writes the line formatting cells of a Line, built on line.Node and an owner.
 * ReadElements takes tokens from abap() and routes each of ten known names to a Process method,
 * which loads the matching Line property through fuq. WriteAttributes emits the same ten names
 * through Write methods. RegisterSetters pairs each name with two MethodInvokers on this instance.
 * The Del flag is read and written apart from the ten cells.
 */
using Aspose.Diagram;

internal sealed class LineFormatHandler : ElementBase
{
	/// <summary>
	/// The Line that reads fill and that writes take their values from; fixed at construction.
	/// </summary>
	private Line line;

	public LineFormatHandler(Line line, DisposableBase2 owner) : base(line.Node, owner)
	{
		this.line = line;
	}

	/// <summary>
	/// Registers, reads and writes all use the same ten names in the same order. A new cell
	/// therefore needs an entry in RegisterSetters, ReadElements and WriteAttributes.
	/// </summary>
	protected override void RegisterSetters()
	{
		abar().Register(StringTable.GetString2(-231455487), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360575)), new MethodInvoker(this, StringTable.GetString2(-231360779)) });
		abar().Register(StringTable.GetString2(-231455470), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360594)), new MethodInvoker(this, StringTable.GetString2(-231360830)) });
		abar().Register(StringTable.GetString2(-231455262), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360582)), new MethodInvoker(this, StringTable.GetString2(-231360850)) });
		abar().Register(StringTable.GetString2(-231455284), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360640)), new MethodInvoker(this, StringTable.GetString2(-231360844)) });
		abar().Register(StringTable.GetString2(-231455293), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360621)), new MethodInvoker(this, StringTable.GetString2(-231360889)) });
		abar().Register(StringTable.GetString2(-231455314), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360902)), new MethodInvoker(this, StringTable.GetString2(-231361170)) });
		abar().Register(StringTable.GetString2(-231455297), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360953)), new MethodInvoker(this, StringTable.GetString2(-231361157)) });
		abar().Register(StringTable.GetString2(-231455346), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360942)), new MethodInvoker(this, StringTable.GetString2(-231361210)) });
		abar().Register(StringTable.GetString2(-231455332), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360964)), new MethodInvoker(this, StringTable.GetString2(-231361200)) });
		abar().Register(StringTable.GetString2(-231455639), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361019)), new MethodInvoker(this, StringTable.GetString2(-231361223)) });
	}

	protected override void ReadElements()
	{
		TokenReader token = new TokenReader();
		// Loops while eyo delivers another token. A null name or a name outside the list is
		// skipped, so unknown cells are ignored rather than rejected.
		while (abap().eyo(token, StringTable.GetString2(-231360536)))
		{
			string name;
			if ((name = token.ooh()) != null)
			{
				if (name == StringTable.GetString2(-231455487))
				{
					ProcessLineWeight();
				}
				else if (name == StringTable.GetString2(-231455470))
				{
					ProcessLineColor();
				}
				else if (name == StringTable.GetString2(-231455262))
				{
					ProcessLinePattern();
				}
				else if (name == StringTable.GetString2(-231455284))
				{
					ProcessRounding();
				}
				else if (name == StringTable.GetString2(-231455293))
				{
					ProcessEndArrowSize();
				}
				else if (name == StringTable.GetString2(-231455314))
				{
					ProcessBeginArrow();
				}
				else if (name == StringTable.GetString2(-231455297))
				{
					ProcessEndArrow();
				}
				else if (name == StringTable.GetString2(-231455346))
				{
					ProcessLineCap();
				}
				else if (name == StringTable.GetString2(-231455332))
				{
					ProcessBeginArrowSize();
				}
				else if (name == StringTable.GetString2(-231455639))
				{
					ProcessLineColorTrans();
				}
			}
		}
	}

	/// <summary>
	/// Write order matches read order, with one call per cell, each taking the name it is written
	/// under.
	/// </summary>
	protected override void WriteAttributes()
	{
		WriteLineWeight(StringTable.GetString2(-231455487));
		WriteLineColor(StringTable.GetString2(-231455470));
		WriteLinePattern(StringTable.GetString2(-231455262));
		WriteRounding(StringTable.GetString2(-231455284));
		WriteEndArrowSize(StringTable.GetString2(-231455293));
		WriteBeginArrow(StringTable.GetString2(-231455314));
		WriteEndArrow(StringTable.GetString2(-231455297));
		WriteLineCap(StringTable.GetString2(-231455346));
		WriteBeginArrowSize(StringTable.GetString2(-231455332));
		WriteLineColorTrans(StringTable.GetString2(-231455639));
	}

	/// <summary>
	/// The Del flag has its own name and is not one of the ten registered cells.
	/// </summary>
	protected override void ReadDelFlag()
	{
		line.Del = abap().eyo(StringTable.GetString2(-231419205), line.Del);
	}

	protected override void WriteDelFlag()
	{
		abaq().snw(StringTable.GetString2(-231419205), line.Del);
	}

	public void ProcessLineWeight()
	{
		this.fuq(line.LineWeight);
	}

	public void ProcessLineColor()
	{
		this.fuq(line.LineColor);
	}

	/// <summary>
	/// Enum-valued cells are read in two steps: fuq loads the Ufe part, then the integer from
	/// abap().eyv() is cast to LinePatternValue. WriteLinePattern sends both parts in one fuq call.
	/// </summary>
	public void ProcessLinePattern()
	{
		this.fuq(line.LinePattern.Ufe);
		line.LinePattern.Value = (LinePatternValue) abap().eyv();
	}

	public void ProcessRounding()
	{
		this.fuq(line.Rounding);
	}

	public void ProcessEndArrowSize()
	{
		this.fuq(line.EndArrowSize.Ufe);
		// Same two-step read as ProcessLinePattern, with the integer cast to ArrowSizeValue.
		line.EndArrowSize.Value = (ArrowSizeValue) abap().eyv();
	}

	public void ProcessBeginArrow()
	{
		this.fuq(line.BeginArrow);
	}

	public void ProcessEndArrow()
	{
		this.fuq(line.EndArrow);
	}

	public void ProcessLineCap()
	{
		this.fuq(line.LineCap);
	}

	public void ProcessBeginArrowSize()
	{
		this.fuq(line.BeginArrowSize.Ufe);
		// Same two-step read as for the end arrow size.
		line.BeginArrowSize.Value = (ArrowSizeValue) abap().eyv();
	}

	public void ProcessLineColorTrans()
	{
		this.fuq(line.LineColorTrans);
	}

	public void WriteLineWeight(string name)
	{
		this.fuq(name, line.LineWeight);
	}

	/// <summary>
	/// A themed color writes nothing, so only explicit colors produce an entry under this name.
	/// </summary>
	public void WriteLineColor(string name)
	{
		if (!line.LineColor.IsThemed)
		{
			this.fuq(name, line.LineColor);
		}
	}

	public void WriteLinePattern(string name)
	{
		// The enum value goes out as its integer, the reverse of the cast in ProcessLinePattern.
		this.fuq(name, line.LinePattern.Ufe, (int) line.LinePattern.Value);
	}

	public void WriteRounding(string name)
	{
		this.fuq(name, line.Rounding);
	}

	public void WriteEndArrowSize(string name)
	{
		// Arrow sizes are written the same way as the line pattern: the Ufe part plus the enum as
		// an integer.
		this.fuq(name, line.EndArrowSize.Ufe, (int) line.EndArrowSize.Value);
	}

	public void WriteBeginArrow(string name)
	{
		this.fuq(name, line.BeginArrow);
	}

	public void WriteEndArrow(string name)
	{
		this.fuq(name, line.EndArrow);
	}

	public void WriteLineCap(string name)
	{
		this.fuq(name, line.LineCap);
	}

	public void WriteBeginArrowSize(string name)
	{
		this.fuq(name, line.BeginArrowSize.Ufe, (int) line.BeginArrowSize.Value);
	}

	public void WriteLineColorTrans(string name)
	{
		this.fuq(name, line.LineColorTrans);
	}
}
