/// <summary>
/// An event-based holder of one boolean flag, which can be set, read or reset.
/// </summary>
internal interface IFlagHolder2 : IEventBase
{
	void SetFlag(bool value);

	bool GetFlag();

	void ResetFlag();
}
