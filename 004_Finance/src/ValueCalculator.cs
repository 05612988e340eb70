/// <summary>
/// Abstract base for key lookups: ComputeScale sets scale to 1.0 and MeasureText returns the
/// string's length, both ignoring the style.
/// </summary>
internal abstract class ValueCalculator: IKeyLookup
{
	protected double scale;

    public abstract int Lookup(string value);

	protected ValueCalculator()
		{
		}

	protected void ComputeScale(CellStyle parentElement)
		{
			scale = DefaultScale(parentElement);
		}

	protected double MeasureText(CellStyle parentElement, string txt)
		{
			return txt.Length;
		}

	protected double DefaultScale(CellStyle parentElement)
		{
			return 1.0d;
		}
}
