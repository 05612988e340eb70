/// <summary>
/// Holds an enabled flag, a state value that can be set, and an object value that can only be read.
/// </summary>
internal interface IStateHolder3
{
bool IsEnabled();
void SetEnabled(bool value);
StateValue GetState();
void SetState(StateValue value);
object GetValue();
} // END interface
