/// <summary>
/// Document element whose hidden state can be read and set.
/// </summary>
internal interface IHideable : IDomElement
{
	bool IsHidden3();

	void SetHidden(bool hidden);
}
