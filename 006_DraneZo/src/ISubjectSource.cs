/// <summary>
/// Stream source that also exposes a subject string.
/// </summary>
internal interface ISubjectSource : IStreamSource
{
	string GetSubject();
}
