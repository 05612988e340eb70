/// <summary>
/// A settable integer offset with a read-only double scale factor.
/// </summary>
internal interface IScalable
{
	int GetOffset();

	void SetOffset(int offset);

	double GetScale();
}
