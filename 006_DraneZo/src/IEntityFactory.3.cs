/// <summary>
/// Creates a duf from an eeg source.
/// </summary>
internal interface IEntityFactory
{
	duf Create(eeg source);
}
