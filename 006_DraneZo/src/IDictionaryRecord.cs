/// <summary>
/// Creates key and value records, and adds a record to an owner.
/// </summary>
internal interface IDictionaryRecord
{
	tza Create(string key, string value);

	wai Add(hwe owner, tza record);
}
