/// <summary>
/// Answers whether a given integer index is contained.
/// </summary>
interface IIndexCheck {
  bool Contains ( int index ) ; 
}
