/// <summary>
/// Sets a margin on one bnn side from either a float or a jfc value.
/// </summary>
internal interface IMarginSetter
{
	void SetMargin(bnn side, float value);

	void SetMargin(bnn side, jfc value);
}
