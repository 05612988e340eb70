/// <summary>
/// Exposes a resettable state object through GetItems.
/// </summary>
internal interface IStateSource
{
  IResettableState GetItems();
}
