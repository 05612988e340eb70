/// <summary>
/// Resolves yp sources and creates brushes and pens; every Draw method takes the akz brush type
/// that CreateBrush returns.
/// </summary>
internal interface IRenderContext2
{
  void ResolveAll(yp source, System.Collections.Generic.List<jzb> results);
  jzb Resolve(yp source);
  akz CreateBrush(svn source, yqa options);
  zkn CreatePen(svn source, nr options);
  vpg DrawPath(akz brush, pmo path);
  lfd DrawText(akz brush, qqu text);
  wme DrawImage(akz brush, keu image, sgp options);
  wme DrawImage(akz brush, keu image, aaxk options);
}
