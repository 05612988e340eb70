/*
 * Extends the signer settings for signing a document with a watermark text string and a watermark
 * image string.
 */
namespace Galnoras.Data.Signature
{
public class PublicSignatureSignDocumentSignerSettings : SignatureSignDocumentSignerSettings
{
    private string waterMarkText;
    private string waterMarkImage;

    /// <summary>
    /// Sets nothing, so both watermark values start null and any other defaults come from the base
    /// type.
    /// </summary>
    public PublicSignatureSignDocumentSignerSettings()
    { }
    public string WaterMarkText
    {
        get
        { 
            return waterMarkText; 
        }
        set 
        { 
            waterMarkText = value; 
        }
    }

    public string WaterMarkImage
    {
        get
        { 
            return waterMarkImage; 
        }
        set 
        { 
            waterMarkImage = value; 
        }
    }
}
}
