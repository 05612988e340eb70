/// <summary>
/// Supplies a string key.
/// </summary>
internal interface IKeyProvider {
  string GetKey();
}
