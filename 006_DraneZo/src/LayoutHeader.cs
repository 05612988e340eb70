/// <summary>
/// Mutable record of ten int fields numbered in order; each field is zero until set.
/// </summary>
internal sealed class LayoutHeader
{
	public int FieldOne;

	public int FieldTwo;

	public int FieldThree;

	public int FieldFour;

	public int FieldFive;

	public int FieldSix;

	public int FieldSeven;

	public int FieldEight;

	public int FieldNine;

	public int FieldTen;
}
