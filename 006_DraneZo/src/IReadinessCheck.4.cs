using System.Xml.Xsl;
/// <summary>
/// Single IsReady query reporting whether the implementer is ready.
/// </summary>
internal interface IReadinessCheck
{
  bool IsReady();
}
