/*
 * Maps a string key to an async runner returned by Lookup.
 */
using DraneZo.Text;

internal interface ILookupProvider {
  IAsyncRunner Lookup ( string key ) ; 
}
