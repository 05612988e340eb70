/// <summary>
/// A single IsValid check that reports whether the implementer is valid.
/// </summary>
internal interface IValidator2
{
	bool IsValid();
}
