/*
 * Common node contract: cloning, a name, a style layout, security info, a dictionary and a context
 * reference.
 */
using System.Drawing.Imaging;




internal interface INodeBase {
  INodeBase Clone() ; 
  ITableLayout GetStyle ( ) ; 
  string GetName   () ; 
  IDocumentSecurity GetInfo2 ( ) ; 
  INamedObjectCollection GetDictionary () ; 
  IDocumentContext GetReference  () ; 
}
