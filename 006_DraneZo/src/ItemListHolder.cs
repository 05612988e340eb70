/*
 * Wraps a caller-supplied list under the ItemList kind. GetItems returns that same reference, and
 * Dispose clears it for every holder that shares the list.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

internal sealed class ItemListHolder : ContextHolder4
{
private List<ResourceBase2> items = new List<ResourceBase2>();

internal ItemListHolder(List<ResourceBase2> list) : base(Kind2 . ItemList) {
items = list;
}
internal List<ResourceBase2> GetItems() {
List<ResourceBase2> result = items;
return result;
}
internal void SetItems(List<ResourceBase2> list) {
items = list;
}
 public override void Dispose() {
items . Clear();
}}
