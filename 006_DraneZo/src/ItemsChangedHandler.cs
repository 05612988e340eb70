/// <summary>
/// COM-visible callback that receives the changed item list and the change arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal delegate void ItemsChangedHandler(System.Collections.Generic.IList<ItemEntry> items, ChangeArgs args);
