/*
 * PDF vector geometry with a kind, start and end arrays, segment and point counts, and scaling for
 * arrays or scalars.
 */
#nullable disable

internal interface IVectorGeometry : IListNode, IPdfObject, IKeyedSource
{
  dvb GetKind();

  double[] GetStart();

  double[] GetEnd();

  int GetSegmentCount();

  int GetPointCount();

  double[] Scale(
    double[] p0);

  double Scale(
    double p0);
}
