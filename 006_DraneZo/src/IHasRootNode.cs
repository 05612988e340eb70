/// <summary>
/// Returns the implementer's root node as a nom value.
/// </summary>
internal interface IHasRootNode
{
  nom GetRootNode();
}
