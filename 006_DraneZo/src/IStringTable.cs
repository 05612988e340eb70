/// <summary>
/// Indexed table of labels, descriptions and help texts, with translations by index or by key.
/// </summary>
internal interface IStringTable
{
	int GetCount();
	string GetLabel(int index);
	string GetDescription(int index);
	string GetHelpText(int index);
	string GetTranslation(int index);
	string GetTranslation(string key);
}
