/// <summary>
/// Creates PaintSettings from a bool and reports whether enabled.
/// </summary>
internal interface IPaintOptions
{
	PaintSettings CreateOptions(bool value);

	bool IsEnabled();
}
