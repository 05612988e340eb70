/// <summary>
/// Validator that resets, accepts a string or a pair of floats, commits, copies from another and
/// computes a key.
/// </summary>
internal interface IValidator
{
	void Reset();

	bool Accept(string value);

	bool Accept(float first, float second);

	void Commit();

	void CopyFrom(IValidator other);

	int ComputeKey();
}
