/*
 * Named stream store: tests existence, opens resources with a mode or as raw Streams, copies
 * resources and saves one to a stream.
 */
using System.IO;


using DraneZo.Text;

internal interface IStreamStore : IStreamProvider2, IBinarySerializer  {
  bool Exists      ( string name) ; 
  IResource Open         ( string name, IResource.oxl mode) ; 
  Stream Open  ( string name) ; 
  void Copy    ( IResource source, IResource target) ; 
  void Save     ( IResource resource, Stream stream) ; 
}
