/// <summary>
/// Gets and replaces the whole list of okq filters held by an object.
/// </summary>
internal interface IFilterListHolder {
  System.Collections.Generic.List<okq> GetFilters();
  void SetFilters(System.Collections.Generic.List<okq> filters);
}
