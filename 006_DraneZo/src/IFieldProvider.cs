/// <summary>
/// Supplies a list of ReaderBase fields to its callers.
/// </summary>
internal interface IFieldProvider
{
  System.Collections.Generic.IList<ReaderBase> GetFields();
}
