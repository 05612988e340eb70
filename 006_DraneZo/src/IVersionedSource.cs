/// <summary>
/// Exposes a doj version and a settable integer level.
/// </summary>
internal interface IVersionedSource
{
	doj GetVersion();

	int GetLevel();

	void SetLevel(int value);
}
