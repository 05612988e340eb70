/*
 * Returns a source and a count and lets callers set a current index.
 */
using DraneZo.Text;

internal interface IIndexedSource {
  kqu GetSource        ( ) ; 
  int GetCount ( ) ; 
  void SetIndex ( int index ) ; 
}
