/// <summary>
/// Supplies a wxu writer and a function that maps an object to a sequence of names.
/// </summary>
internal interface IFunctionProvider
{
  wxu GetWriter();
  System.Func<object, System.Collections.Generic.IEnumerable<string>> GetNameSelector();
}
