#nullable disable
namespace DraneZo;

/// <summary>
/// Store contract with generic getters, name-to-index lookup, a key test, removal by index and
/// cloning.
/// </summary>
internal interface IMetadataStore : joa, ctx
{
  object GetItem<T_c>();

  object GetDictionary<K_c, V_c>();

  int GetIndex(string arg0);

  void RemoveAt(int arg0);

  bool HasKey(string arg0);

  object Clone();
}
