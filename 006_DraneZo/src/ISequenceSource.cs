/// <summary>
/// Its Clone returns an IContentState rather than another ISequenceSource.
/// </summary>
internal interface ISequenceSource
{
	IContentState Clone();
}
