/*
 * Resolves an item from an OpenType table kind and an integer index.
 */
using System.Drawing.Drawing2D;

internal interface IResolver4 {
  IResolved Resolve (OpenTypeTableKind kind, int index ) ; 
}
