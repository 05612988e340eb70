/// <summary>
/// Integer range whose Left and Right ends can each be read and set on their own.
/// </summary>
interface IIntRange
{
	int GetLeft();

	void SetLeft(int p0);

	int GetRight();

	void SetRight(int p0);
}
