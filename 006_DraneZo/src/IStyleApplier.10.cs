/*
 * Applies font, line, shape or color style info, with one overload for each kind.
 */
#pragma warning disable CS1591
internal interface IStyleApplier
{
	void Apply(FontStyleInfo style);

	void Apply(LineStyleInfo style);

	void Apply(ShapeStyleInfo style);

	void Apply(ColorStyleInfo style);
}
#pragma warning restore CS1591
