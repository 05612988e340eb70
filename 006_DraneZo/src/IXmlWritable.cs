/// <summary>
/// COM-visible contract for writing an object's content to a TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute((ComVersion)1)]
internal interface IXmlWritable
{
  void WriteTo(System.IO.TextWriter writer);
}
