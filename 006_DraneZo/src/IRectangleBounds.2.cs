/// <summary>
/// Rectangle with settable left, top, width and height, a read-only depth, opacity and scale
/// setters, and Apply and SetOrigin steps that use a render state.
/// </summary>
internal interface IRectangleBounds
{
	void Apply(IRenderState state, IMeasureCalculator calculator);

	void SetOpacity(double opacity);

	void SetScale(double scale);

	void SetOrigin(IRenderState state);

	double Left();

	void SetLeft(double left);

	double Top();

	void SetTop(double top);

	double Width();

	void SetWidth(double width);

	double Height();

	void SetHeight(double height);

	double Depth();
}
