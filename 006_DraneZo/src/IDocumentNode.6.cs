/// <summary>
/// Node that can duplicate itself and return its container, tag, and related attribute and
/// dictionary objects.
/// </summary>
internal interface IDocumentNode
{
  IDocumentNode Duplicate();

  IDocumentCollection GetContainer();

  string GetTag();

  IEncryptionSettings GetAttributes();

  IMutableDictionary GetDictionary();

  IAttributeBag GetAttributeBag();
}
