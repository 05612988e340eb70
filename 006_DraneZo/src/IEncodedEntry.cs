/// <summary>
/// Named entry that exposes an aoh encoding and an IValueFormatter descriptor.
/// </summary>
internal interface IEncodedEntry
{
	string Name();

	aoh Encoding();

	IValueFormatter Descriptor();
}
