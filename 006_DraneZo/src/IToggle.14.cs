/// <summary>
/// Boolean switch with a getter and a setter for its enabled state.
/// </summary>
internal interface IToggle {
bool IsEnabled();
void SetEnabled(bool enabled);
}
