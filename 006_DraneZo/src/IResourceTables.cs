/// <summary>
/// Returns image dependencies and form name-value pairs as arrays.
/// </summary>
internal interface IResourceTables {
  Dependency[]  GetImages () ;
  NameValue[] GetForms () ; 
}
