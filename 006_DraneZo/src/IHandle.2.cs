internal interface IHandle
{
	/// <summary>
	/// Returns the target behind this handle.
	/// </summary>
	IResettable3 GetTarget();
}
