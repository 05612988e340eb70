/*
 * Holds a PdfTokenType descriptor, a settable label and a settable list of long offsets.
 */
using System.Collections.Generic;

internal interface IMetadataHolder
{
  PdfTokenType GetDescriptor();

  string GetLabel();

  void SetLabel(string label);

  List<long> GetOffsets();

  void SetOffsets(List<long> offsets);
}
