/// <summary>
/// Contract for resetting an implementer through Clear, with T restricted to reference types.
/// </summary>
internal interface IClearable<T> where T : class
{
  void Clear();
}
