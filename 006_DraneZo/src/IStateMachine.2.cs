internal interface IStateMachine
{
	/// <summary>
	/// Opens a state machine, reports whether it is open or closed, and exposes a positioned
	/// handle.
	/// </summary>
	void Open();
	bool IsOpen();
	bool IsClosed();
	PositionedItem Handle();
}
