/// <summary>
/// Interval extended with a settable integer level and a settable enabled flag.
/// </summary>
internal interface IToggleState2 : IInterval
{
	int GetLevel();

	void SetLevel(int level);

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
