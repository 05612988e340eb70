/*
 * Resettable writer that takes one block per call and writes its output to a Stream.
 */
using System.IO;

internal interface IDocumentWriter3 : IResettable  {
  void WriteTo ( Stream stream ) ; 
  void WriteBlock ( mcb block  ) ; 
}
