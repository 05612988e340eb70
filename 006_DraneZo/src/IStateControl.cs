/// <summary>
/// Resets state or commits changes through two separate calls.
/// </summary>
internal interface IStateControl {
	void ResetState();
	void CommitChanges();
}
