/*
 * Opens manifest resources of the executing assembly by name and reads them into byte arrays
 * through FileReader.ovf. It can also download a URL into an in-memory stream that is rewound
 * before being returned.
 */
using System.IO;
using System.Reflection;
using System.Net;

internal sealed class EmbeddedResources
{
 public EmbeddedResources()
 {
 }
 internal static byte[] ReadEmbeddedBytes()
 {
  // Opens through PlatformUtil rather than GetResourceStream; the using block disposes the stream
  // after ovf returns.
  using ( System.IO.Stream stream = PlatformUtil.OpenEmbeddedResource( StringTable.GetString2( -231307060)))
  {
   return FileReader.ovf( stream, false);
  }
 }
 internal static byte[] ReadEmbeddedBytesCopy()
 {
  Stream stream = GetResourceStream( StringTable.GetString2( -231307102));
  // Unlike ReadEmbeddedBytes, this passes true to ovf and does not dispose the stream here.
  return FileReader.ovf( stream, true);
 }
 [Flag( true)]
 public static Stream OpenTemplateStream()
 {
  return GetResourceStream( StringTable.GetString2( -231307421));
 }
 [Flag( true)]
 public static Stream OpenThemeStream()
 {
  return GetResourceStream( StringTable.GetString2( -231307488));
 }
 [Flag( true)]
 public static Stream OpenDefaultsStream()
 {
  return GetResourceStream( StringTable.GetString2( -231307493));
 }
 [Flag( true)]
 public static byte[] ReadTemplateBytes()
 {
  using ( System.IO.Stream stream = OpenTemplateStream())
  {
   return FileReader.ovf( stream, false);
  }
 }
 internal static Stream GetResourceStream( string name)
 {
  // GetManifestResourceStream returns null when the assembly has no resource of that name.
  return Assembly.GetExecutingAssembly().GetManifestResourceStream( name);
 }
 internal static Stream DownloadStream( string url)
 {
  WebRequest webrequest = System.Net.WebRequest.Create( url);
  WebResponse webresponse = webrequest.GetResponse();
  MemoryStream memorystream = new MemoryStream();
  using ( System.IO.Stream stream = webresponse.GetResponseStream())
  {
   DataConversionHelper.CopyStream( stream, memorystream);
  }
  // Rewinds after the copy so readers start at the first byte.
  memorystream.Position = 0L;
  return memorystream;
 }
}
