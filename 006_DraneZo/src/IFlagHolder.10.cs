/// <summary>
/// Gets and sets a single enabled flag.
/// </summary>
internal interface IFlagHolder {
	bool IsEnabled();
	void SetEnabled(bool enabled);
}
