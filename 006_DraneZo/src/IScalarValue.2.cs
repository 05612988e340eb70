/// <summary>
/// Settable int scalar alongside a read-only double ratio.
/// </summary>
internal interface IScalarValue
{
	int GetScalar();

	void SetScalar(int value);

	double GetRatio();
}
