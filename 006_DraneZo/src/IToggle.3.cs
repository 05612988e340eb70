/// <summary>
/// On-off switch that is read with IsOn and written with SetOn.
/// </summary>
internal interface IToggle

{
	bool IsOn();

	void SetOn(bool on);

}
