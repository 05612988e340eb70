/// <summary>
/// Validated holder exposing three independent boolean states, each with its own getter and setter.
/// </summary>
internal interface IBoolStateHolder<T> : IValidated<T> where T : class {
bool GetFirstState();
void SetFirstState(bool value);
bool GetSecondState();
void SetSecondState(bool value);
bool GetThirdState();
void SetThirdState(bool value);
}
