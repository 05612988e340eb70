/// <summary>
/// Pairs a string key with a match test against ISettingsBaseExport settings.
/// </summary>
internal interface IKeyMatcher
{
  string GetKey();
  bool Matches(ISettingsBaseExport settings);
}
