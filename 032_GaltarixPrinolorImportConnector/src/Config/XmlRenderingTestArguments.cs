/*
 * Holds the settings for one preview run: stylesheet and XML input, output file, the conversion
 * service's URL and login, the target format and the conversion details. The preview form hands
 * one instance to its background worker, which reads them first to transform the XML and then to
 * request the conversion.
 */
using System.Web;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  /// <summary>
  /// Arguments for the XML rendering preview.
  /// </summary>
  public class XmlRenderingTestArguments
  {
    #region Constants and Fields
    private string xsltFile = string.Empty;
    private string xmlFile = string.Empty;
    private string outFile = string.Empty;
    private string url = string.Empty;
    /// <summary>
    /// Defaults to TIF; the worker sets the Tif option for TIF and the Pdf option for any other
    /// value.
    /// </summary>
    private eFormat format = eFormat.TIF;
    /// <summary>
    /// Passed unchanged into the conversion request's options.
    /// </summary>
    private docconv.ConversionDetailsType conversionDetails;
    private string serverPassword;
    private string serverUser;

    #endregion

    #region Properties
    public string XsltFile
    {
      get { return xsltFile; }
      set { xsltFile = value; }
    }
    public string XmlFile
    {
      get { return xmlFile; }
      set { xmlFile = value; }
    }
    public string OutFile
    {
      get { return outFile; }
      set { outFile = value; }
    }
    public string Url
    {
      get { return url; }
      set { url = value; }
    }
    public eFormat Format
    {
      get { return format; }
      set { format = value; }
    }
    public docconv.ConversionDetailsType ConversionDetails
    {
      get { return conversionDetails; }
      set { conversionDetails = value; }
    }
    public string ServerPassword
    {
      get { return serverPassword; }
      set { serverPassword = value; }
    }
    public string ServerUser
    {
      get { return serverUser; }
      set { serverUser = value; }
    }
    #endregion

    #region Nested Types

    /// <summary>
    /// Format to convert
    /// </summary>
    public enum eFormat
    {
      PDF = 0,
      TIF = 1
    }

    #endregion
  }
}
