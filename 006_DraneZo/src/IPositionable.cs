/// <summary>
/// An integer position that can be read and set.
/// </summary>
internal interface IPositionable
{
	int GetPosition();

	void SetPosition(int position);
}
