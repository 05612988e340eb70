/// <summary>
/// Drawing context with Begin, End, Clear and matrix Transform calls, plus a Draw call that returns
/// an IMatrix2.
/// </summary>
internal interface IDrawingContext

{
	IMatrix2 Draw(ITextRenderer2 renderer, IParserContext context, IRenderItem item, bool clip);

	void Begin();

	void End();

	void Clear();

	void Transform(IMatrix2 matrix);

}
