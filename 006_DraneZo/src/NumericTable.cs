/// <summary>
/// Abstract base storing two float arrays for subclasses, which define how values are set, read,
/// evaluated and turned into coefficients.
/// </summary>
internal abstract class NumericTable
{
	protected float[] firstTable;

	protected float[] secondTable;

	public abstract void SetValues(int index, float[] value);

	public abstract void SetValue(int index);

	public abstract float[] GetValues();

	public abstract float Evaluate(float[] value);

	public abstract float[] GetCoefficients();

	internal NumericTable(float[] firstTable, float[] secondTable)
	{
		this.firstTable = firstTable;
		this.secondTable = secondTable;
	}
}
