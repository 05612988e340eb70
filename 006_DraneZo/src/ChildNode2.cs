/// <summary>
/// Child node contract; opacity and offset are read-write, the other members read-only.
/// </summary>
internal interface ChildNode2
{
	ElementGroup Kind();

	double Opacity();

	void Opacity(double value);

	double Angle();

	lie Color();

	IMatrixValues Transform();

	double Offset();

	void Offset(double value);

	string ToString();
}
