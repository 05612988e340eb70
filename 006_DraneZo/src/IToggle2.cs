/// <summary>
/// The enabled flag is exposed as a getter and setter method pair.
/// </summary>
internal interface IToggle2
{
bool IsEnabled();
void SetEnabled(bool value);
} // END interface
