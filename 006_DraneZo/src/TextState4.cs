/// <summary>
/// Holds the text-state values of an owner document: character and word spacing, font, size,
/// rendering mode, leading, rise, horizontal scaling, line and text matrices and user data. Word
/// spacing starts at 100; the other numbers start at zero. Each matrix getter builds a matrix from
/// (1,0,0,1,0,0) on first access when its field is null. Clone shares the font and user data
/// references but clones both matrices, so the copy's transforms change independently. Multiply
/// builds (scaling×word spacing, 0, 0, scaling, 0, leading), so scaling 1, word spacing 100 and
/// leading 12 give (100,0,0,1,0,12), then multiplies by the line matrix and the argument in that
/// order.
/// </summary>
internal sealed class TextState4 : Node, ITextState, ICloneableHandle, IRangeSetter, System.ICloneable, System.IDisposable
{
	private double characterSpacing;

	private double wordSpacing;

	private IDocumentNode3 font;

	private double fontSize;

	private DraneZo.Text.TextRenderingMode renderingMode;

	private double leading;

	private double rise;

	private IMatrix lineMatrix;

	private IMatrix textMatrix;

	private double horizontalScaling;

	private object userData;

	public TextState4(RenderFlags2 ownerDoc)
		: base(ownerDoc)
	{
		wordSpacing = 100.0;
	}

	public override object Clone()
	{
		return new TextState4(GetSource())
		{
			font = GetFont(),
			horizontalScaling = GetHorizontalScaling(),
			wordSpacing = GetWordSpacing(),
			renderingMode = GetRenderingMode(),
			characterSpacing = GetCharacterSpacing(),
			fontSize = __ndcb45146e6ecafae50300f22(),
			leading = GetLeading(),
			rise = GetRise(),
			lineMatrix = GetLineMatrix().Clone(),
			textMatrix = GetTextMatrix().Clone(),
			userData = GetUserData()
		};
	}

	public override void Dispose()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetCharacterSpacing()
	{
		return characterSpacing;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetCharacterSpacing(double value)
	{
		characterSpacing = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetWordSpacing()
	{
		return wordSpacing;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWordSpacing(double value)
	{
		wordSpacing = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetHorizontalScaling()
	{
		return horizontalScaling;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetHorizontalScaling(double value)
	{
		horizontalScaling = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDocumentNode3 GetFont()
	{
		return font;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetFont(IDocumentNode3 value)
	{
		font = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double __ndcb45146e6ecafae50300f22()
	{
		return fontSize;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetFontSize(double value)
	{
		fontSize = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public DraneZo.Text.TextRenderingMode GetRenderingMode()
	{
		return renderingMode;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __nfe40eefac0ff4f77f565084b(DraneZo.Text.TextRenderingMode value)
	{
		renderingMode = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetLeading()
	{
		return leading;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetLeading(double value)
	{
		leading = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetRise()
	{
		return rise;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRise(double value)
	{
		rise = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMatrix GetLineMatrix()
	{
		if (lineMatrix == null)
		{
			lineMatrix = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, 1f, 0f, 0f, GetSource());
		}
		return lineMatrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMatrix GetTextMatrix()
	{
		if (textMatrix == null)
		{
			textMatrix = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, 1f, 0f, 0f, GetSource());
		}
		return textMatrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetUserData()
	{
		return userData;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void __ne4c11c31883473eeaaeded66(object value)
	{
		userData = value;
	}

	public IMatrix Multiply(IMatrix matrix)
	{
		double scaling = GetHorizontalScaling();
		IMatrix result = ObjectFactory6.CreateStyleFromBounds((float)(scaling * GetWordSpacing()), 0f, 0f, (float)GetHorizontalScaling(), 0f, (float)GetLeading(), GetSource());
		result.Multiply(GetLineMatrix());
		result.Multiply(matrix);
		return result;
	}
}
