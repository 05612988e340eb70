using System;
using System.Collections.Generic;
using System.Security;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    /// <summary>
    /// Per-request conversion settings: one converter selector per source type, an optional wait
    /// time, and the image and PDF details in ConversionDetails.
    /// </summary>
    public class DocumentConversionOptions
    {
        /// <summary>
        /// Numeric value specifying the TIFF converter you want DC to use.
        /// </summary>
        public int Tif { get; set; }
        /// <summary>
        /// Numeric value specifying the PDF converter you want DC to use.
        /// </summary>
        public int Pdf { get; set; }
        /// <summary>
        /// Numeric value specifying the TIFF converter you want DC to use for converting msg file once 
        /// email conversion in enable. This is needed because sometime we can not use same connector to convert email 
        /// and its attachment.from v9.2 GrdRasterInfo as return_result option is not supported for the generic OLE 
        /// connector.so it will be better to have separate value defining which connector should be used to conver msg.
        /// </summary>
        public int Msg { get; set; }
        /// <summary>
        /// Converter selection for EML files, handled separately from Msg in the same way. A value
        /// of 0 is the default.
        /// </summary>
        public int Eml { get; set; }
        /// <summary>
        /// int value to facilitate service to wait untill request conversion is processed.
        /// </summary>
        public int WaitTimeSec { get; set; }
        /// <summary>
        /// Flags whether WaitTimeSec was actually supplied, following the XML serializer
        /// "Specified" pattern. It defaults to false, so the wait time is treated as absent until a
        /// caller sets this flag.
        /// </summary>
        public bool WaitTimeSecSpecified { get; set; }
        /// <summary>
        /// This information is duplicared out of Publishing profile to allow
        /// standalone web service work with the same configuration as custom batch class
        /// </summary>
        public ConversionDetails ConversionDetails { get; set; }
        /// <summary>
        /// All converter selections start at 0. ConversionDetails is left null, so callers must
        /// assign it before reading image settings.
        /// </summary>
        public DocumentConversionOptions()
        {
            Tif = 0;
            Pdf = 0;
            Msg = 0;
            Eml = 0;
        }
    }

    /// <summary>
    /// Image, colour-reduction, compression and PDF/A settings for a conversion, plus encrypted
    /// passwords for protected PDF sources.
    /// </summary>
    public class ConversionDetails
    {
        /// <summary>
        /// Marked as an error-level obsolete member, so any code that still reads or writes it
        /// fails to compile. The property stays so that the old name is reserved and callers are
        /// pointed to the new one.
        /// </summary>
        [Obsolete("isPdfNormalationEnabled is obsolete. Please use isPdfNormalizationEnabled instead.", true)]
        public bool isPdfNormalationEnabled { get; set; }

        /// <summary>
        /// Whether to Normalize or not
        /// </summary>
        public bool isPdfNormalizationEnabled { get; set; }

        /// <summary>   
        /// ALC flattenig flag
        /// </summary>
        public bool isALCFlatteningEnabled { get; set; }

        /// <summary>
        /// Image quality to be used when downsampling image.
        /// User option field from publishing profile "ImageQuality".
        /// Valid values in range 1-100
        /// </summary>
        public int imageQuality { get; set; }

        /// <summary>
        /// Target resolution of image to which should be used while downsampling. 
        /// Image can be upsampled by setting this value too.
        /// If set to 0 no up/down sampling is performed.
        /// </summary>
        public int imageResolution { get; set; }

        /// <summary>
        /// Smothing flags used by downsampling
        /// Smoothing uses the average of the source pixels to create the pixels at the target resolution.
        /// It helps make the image more natural in appearance without excess jagged edges, especially when source image in more than 150 dpi.
        /// User option field from publishing profile "SmoothFlags".
        /// Valid values 0,1,2
        /// </summary>
        public int smoothFlags { get; set; }

        /// <summary>
        /// Render flags used to determine how downsampling of different color spaces is performed
        /// 0 - Disable Scaling
        /// 1 - Automatically determines ImageQuality and ApplyMinimumQuality fields
        /// 3 - DisableScalingIfMaxQualityEquals80
        /// </summary>
        public int renderFlags { get; set; }

        /// <summary>
        /// Scale to Binary threshold as Rule
        /// Valid values 0 and 1 where 0 indicates Disabled and 1 indicates Enabled
        /// </summary>
        public ScaleToType scaleTo { get; set; }

        /// <summary>
        /// Rule-specified setting used to dithering type.
        /// 
        /// If Scale To is enabled for Binary and Paletted
        /// 0 - use ordered dithering
        /// 1 - use fast error-diffusion dithering
        /// 2 - use Floyd=Steinberg error diffusion (best quality)
        /// If Scale To is enabled for Gray
        /// 0 - use 2-bit dithering
        /// 1 - use 4-bit dithering
        /// 
        /// Valid values are 0,1,2
        /// </summary>
        public int scalingFlags { get; set; }

        /// <summary>
        /// Rule-specified setting to apply a color reduction transformation
        /// valid values 
        /// DISABLED
        /// BINARY
        /// PALETTED
        /// GRAY
        /// </summary>
        public ScaleToType scaleToMin { get; set; }


        /// <summary>
        /// ImageCoding as Rule
        /// Valid values 
        /// ANY
        /// MH_COMPRESSION
        /// MR_COMPRESSION
        /// MMR_COMPRESSION
        /// UNCOMPRESSION
        /// JPEG
        /// JBIG2
        /// PACKBITS_COMPRESSION
        /// LZW
        /// FLATE
        /// </summary>
        public ImageCodingType imageCoding { get; set; }

        /// <summary>
        /// Pdf Conversion:  
        /// Legacy PDF tool for generating PDF files. It sets PDF Profile default to "PDF/A 1b"
        /// 0 - (PDFA1b)  PDF/A 1b - saves TIFF images as losslessly compressed PDF images. This is the closest option to what the legacy Ascent Capture PDF tool does within the workflow. This option generates PDF files that comply with the PDF/A-1b profile as defined in ISO 19005-1.
        /// 1 - (PDFv13) Acrobat 4.0 or Later - This saves TIFF images as (losslessly compressed) native PDF images. Loss-less compression technologies (such as CCITT Group 4) are used in the PDFs that are generated with this option. This option generates PDF files that are PDF 1.3-compliant and therefore supported in Acrobat 4.0 and later.
        /// 2 - (PDFA2b) PDF/A 2b - saves TIFF images as (losslessly compressed) JBIG2 images. This option generates PDF files that comply with the PDF/A-2b profile as defined in ISO 19005-2.
        /// 3 - (PDFv15) Acrobat 6.0 or Later - saves TIFF images as (losslessly compressed) JBIG2 images. This option generates PDF files that are PDF 1.5-compliant and therefore supported in Acrobat 6.0 and later.
        /// Valid values 0 to 3
        /// </summary>
        public PDFAComplianceType PDFACompliance { get; set; }

        /// <summary>
        /// Option to Attach Source file for Searchable PDF
        /// DC usess AttachSourceFile field to determine whether to create document attachments(documents attached internally to a PDF file).
        /// if this value is greater than zero, Document Conversion attaches attach null size files included in the document being converted to the PDF file. If too many attachments are not allowed in pdf then exception is thown by converter library and specified converter(generic in case of sf).
        /// </summary>
        public int AttachSourceFile { get; set; }


        /// <summary>
        /// Client password may be specified in the following format: {pwd1},{pwd2},{pwd3}...
        /// to be used if a source file is PDF ore PDF package and it is password protected
        /// </summary>
        private System.Security.SecureString _passwords;
        /// <summary>
        /// Returns the joined, encrypted password text held in the secure string. Nothing clears
        /// _passwords, so the result reflects every SetPasswords call since construction.
        /// </summary>
        public string GetPasswords() { return DocumentConverter.SecureStringToString(_passwords); }
        /// <summary>
        /// Each call appends to the existing secure string and does not replace it, so calling
        /// twice stores both encrypted strings back to back. The list is formatted by
        /// DocumentConverter.EncryptPasswords before storage.
        /// </summary>
        public void SetPasswords(List<string> value)
        {
            string passwords = DocumentConverter.EncryptPasswords(value);
            // Characters are copied one at a time because SecureString only accepts input per
            // character. The encrypted string itself stays as an ordinary managed string until
            // collected.
            for (int i = 0; i < passwords.Length; i++)
            {
                char passwordChar = passwords[i];
                // AppendChar throws if the secure string has been made read-only or disposed, and
                // it fails on a null _passwords. Both constructors create it, so it is set unless
                // an object is built some other way.
                _passwords.AppendChar(passwordChar);
            }
        }

        /// <summary>
        /// Defaults give quality 75, no resampling (resolution 0), no colour reduction, any coding,
        /// and PDF/A 1b output, with no attachments and no passwords.
        /// </summary>
        public ConversionDetails()
        {
            isPdfNormalizationEnabled = false;
            isALCFlatteningEnabled = false;
            // Inside the documented 1-100 range. It only matters when resampling happens, because
            // resolution 0 turns up/down sampling off.
            imageQuality = 75;
            imageResolution = 0;
            scaleTo = ScaleToType.DISABLED;
            scaleToMin = ScaleToType.DISABLED;
            imageCoding = ImageCodingType.ANY;
            PDFACompliance = PDFAComplianceType.PDFA1b;
            AttachSourceFile = 0;
            renderFlags = 0;
            smoothFlags = 0;
            scalingFlags = 0;
            // Must be created here because SetPasswords appends to it without a null check.
            _passwords = new SecureString();
        }

        /// <summary>
        /// Takes every image setting explicitly. scaleToMin and scalingFlags default to DISABLED
        /// and 0 so that callers written before these were added still compile. No range checks are
        /// done here, so values such as imageQuality outside 1-100 are stored as given.
        /// </summary>
        public ConversionDetails(int imageQuality, int imageResolution, int smoothFlags, int renderFlags, ScaleToType scaleTo, ImageCodingType imageCoding, PDFAComplianceType PDFACompliance, bool isALCFlatteningEnabled, bool isPdfNormalizationEnabled, int AttachSourceFile, ScaleToType scaleToMin = ScaleToType.DISABLED, int scalingFlags = 0)
        {
            this.imageQuality = imageQuality;
            this.imageResolution = imageResolution;
            this.smoothFlags = smoothFlags;
            this.renderFlags = renderFlags;
            this.scalingFlags = scalingFlags;
            this.scaleTo = scaleTo;
            this.scaleToMin = scaleToMin;
            this.imageCoding = imageCoding;
            this.PDFACompliance = PDFACompliance;
            this.AttachSourceFile = AttachSourceFile;
            this.isALCFlatteningEnabled = isALCFlatteningEnabled;
            this.isPdfNormalizationEnabled = isPdfNormalizationEnabled;
            // Each instance gets its own empty secure string, so passwords are never shared
            // between option sets.
            _passwords = new SecureString();
        }
    }
}
