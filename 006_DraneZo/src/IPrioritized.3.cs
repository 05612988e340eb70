/// <summary>
/// Supplies an integer priority and a label.
/// </summary>
internal interface IPrioritized
{
	int GetPriority();
	string GetLabel();
}
