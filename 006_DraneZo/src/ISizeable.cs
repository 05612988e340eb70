/// <summary>
/// Object whose size can be set from a float value.
/// </summary>
internal interface ISizeable
{
	void SetSize(float size);
}
