/// <summary>
/// Saves to a DocumentTarget, optionally with a format, and with a profile and name.
/// </summary>
internal interface IPageSaver
{
	SaveResult Save(DocumentTarget target);

	SaveResult Save(DocumentTarget target, SaveFormat2 format);

	SaveResult Save(ProfileRef profile, string name, DocumentTarget target, SaveFormat2 format);
}
