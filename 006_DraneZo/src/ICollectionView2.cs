/// <summary>
/// Collection view that is also an IPagePositioner. It gives indexed and current-item access,
/// filter and sort objects, a live toggle, and positioned item reads and writes.
/// </summary>
internal interface ICollectionView2 : IPagePositioner {
  object GetItem(int index);
  object GetCurrentItem();
  IScope GetFilter();
  IObjectAccessor GetSort();
  void SetLive(bool live);
  object GetItemAt(int position);
  string Compare(object first, object second);
  void SetItemAt(object item, int index, int position, object value);
}
