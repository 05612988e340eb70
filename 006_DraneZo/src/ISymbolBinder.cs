/// <summary>
/// Binds a value binding to a symbol given by index or by name.
/// </summary>
internal interface ISymbolBinder {
  void Bind ( int index, IValueBinding binding ) ; 
  void Bind ( string name, IValueBinding binding) ; 
}
