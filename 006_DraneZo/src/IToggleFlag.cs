/// <summary>
/// Getter and setter for a highlighted flag.
/// </summary>
internal interface IToggleFlag
{
bool GetHighlighted();
void SetHighlighted(bool highlighted);
}
