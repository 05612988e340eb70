using System.IO;

namespace DraneZo {
public partial class XmlLoadOptions : LoadOptions
{
    internal XmlLoadState formatState;
    private bool myXslBool;
    private Stream myXslStream;

    /// <summary>
    /// Creates XML load options
    /// </summary>
    public XmlLoadOptions() {
        myLoadFormat = LoadFormat.XML;
        // With this constructor XslStream is null and the XSLT flag stays false.
        myXslStream = null;
    }

    /// <summary>
    /// Support for the XML-document loading through XSLT
    /// </summary>
    /// <param name="xslFile">Path to Xsl(T) file</param>
    public XmlLoadOptions(string xslFile) {
        myLoadFormat = LoadFormat.XML;
        myXslBool = true;
        // The file is opened here, when the options are built, and stays open while this stream is
        // alive. FileMode.Open throws if the file does not exist.
        myXslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
    }
        
    /// <summary>
    /// Support for the XML-document loading through XSLT
    /// </summary>
    /// <param name="xslStream">Stream of Xsl(T) data</param>
    public XmlLoadOptions(Stream xslStream)
    {
        myLoadFormat = LoadFormat.XML;
        // The caller's stream is stored as given; its position is not changed here.
        myXslStream = xslStream;
    }

    /// <summary>
    /// Stream of Xsl(T) data
    /// </summary>
    public Stream XslStream {
        get {
            return myXslStream;
        }
    }
}
}
