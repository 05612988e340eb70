/// <summary>
/// Receives a jv argument through OnStateChanged.
/// </summary>
internal interface IStateListener
{
	void OnStateChanged(jv state);
}
