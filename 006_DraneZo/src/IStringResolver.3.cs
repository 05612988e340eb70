/// <summary>
/// Holds a string and tries to resolve against a render state, reporting success.
/// </summary>
internal interface IStringResolver
{
  string GetString();
  bool Resolve(IRenderState2 state);
}
