/// <summary>
/// Option reader that can also return a value for a type argument, report whether a value is
/// present, and report an index.
/// </summary>
internal interface IGenericValueHolder: IFactoryBase, IOptionReader
{
  object GetValue<T>();
  bool HasValue();
  int GetIndex();
}
