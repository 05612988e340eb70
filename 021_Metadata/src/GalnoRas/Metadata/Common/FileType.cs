using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
/// <summary>
    /// Represents a file type.
    /// </summary>
    public class FileType
    {

        /// <summary>
        /// Not unique. PPT and PPS, MKV and WEBM, and ZIP, ZIPX and JAR are each built from the
        /// same description key, so a description alone does not identify a single type.
        /// </summary>
        private readonly string description;

        /// <summary>
        /// Empty for Unknown, whose constructor call passes string.Empty.
        /// </summary>
        private readonly string extension;

        private readonly FileFormat fileFormat;

        /// <summary>
        /// Position in declaration order. It is fixed at construction and never changed afterwards.
        /// </summary>
        private readonly int ordinal;

        /// <summary>
        /// Starts at zero by default and is advanced only by the private constructor, so each
        /// FileType receives the number of instances built before it. Static field initializers run
        /// in textual order, so Unknown takes 0, TORRENT 1, PDF 2, and so on down the declarations.
        /// Moving, adding or removing a declared type shifts the ordinal of every type after it.
        /// </summary>
        static int nextOrdinal;

        /// <summary>
        /// Assigned once, in the static constructor.
        /// </summary>
        internal static readonly FileType[] AllTypes;

        /// <summary>
        /// Represents unknown file format placeholder.
        /// </summary>
        public static readonly FileType Unknown = new FileType(StringTable.GetTagName(-510271642), string.Empty, Common.FileFormat.Unknown);

        /// <summary>
        /// Represents BitTorrent file format.
        /// </summary>
        public static readonly FileType TORRENT = new FileType(StringTable.GetTagName(-510271618), StringTable.GetTagName(-510271664), Common.FileFormat.Torrent);

        /// <summary>
        /// Represents Adobe PDF document format.
        /// </summary>
        public static readonly FileType PDF = new FileType(StringTable.GetTagName(-510271711), StringTable.GetTagName(-510271742), Common.FileFormat.Pdf);

        /// <summary>
        /// Represents Microsoft Powerpoint file format.
        /// </summary>
        public static readonly FileType PPT = new FileType(StringTable.GetTagName(-510271729), StringTable.GetTagName(-510271753), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint file format.
        /// </summary>
        public static readonly FileType PPTX = new FileType(StringTable.GetTagName(-510271748), StringTable.GetTagName(-510271821), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint template file format.
        /// </summary>
        public static readonly FileType POTX = new FileType(StringTable.GetTagName(-510271809), StringTable.GetTagName(-510271883), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint Macro-Enabled Presentation file format.
        /// </summary>
        public static readonly FileType PPTM = new FileType(StringTable.GetTagName(-510271935), StringTable.GetTagName(-510272050), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint Macro-Enabled Template file format.
        /// </summary>
        public static readonly FileType POTM = new FileType(StringTable.GetTagName(-510272038), StringTable.GetTagName(-510272157), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint Show file format.
        /// </summary>
        public static readonly FileType PPS = new FileType(StringTable.GetTagName(-510271729), StringTable.GetTagName(-510272145), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint Open XML Show file format.
        /// </summary>
        public static readonly FileType PPSX = new FileType(StringTable.GetTagName(-510272140), StringTable.GetTagName(-510272219), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint Show file format.
        /// </summary>
        public static readonly FileType PPSM = new FileType(StringTable.GetTagName(-510272207), StringTable.GetTagName(-510272344), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Powerpoint template file format.
        /// </summary>
        public static readonly FileType POT = new FileType(StringTable.GetTagName(-510272332), StringTable.GetTagName(-510272412), Common.FileFormat.Presentation);

        /// <summary>
        /// Represents Microsoft Excel file format.
        /// </summary>
        public static readonly FileType XLS = new FileType(StringTable.GetTagName(-510272399), StringTable.GetTagName(-510272425), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel Open XML file format.
        /// </summary>
        public static readonly FileType XLSX = new FileType(StringTable.GetTagName(-510272420), StringTable.GetTagName(-510272489), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel Macro-Enabled Sheet file format.
        /// </summary>
        public static readonly FileType XLSM = new FileType(StringTable.GetTagName(-510278685), StringTable.GetTagName(-510278694), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel template file format.
        /// </summary>
        public static readonly FileType XLT = new FileType(StringTable.GetTagName(-510278746), StringTable.GetTagName(-510278765), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel Open XML template file format.
        /// </summary>
        public static readonly FileType XLTX = new FileType(StringTable.GetTagName(-510278760), StringTable.GetTagName(-510278836), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel Open XML Macro-Enabled template file format.
        /// </summary>
        public static readonly FileType XLTM = new FileType(StringTable.GetTagName(-510278824), StringTable.GetTagName(-510278882), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Microsoft Excel Macro-Enabled Binary Sheet file format.
        /// </summary>
        public static readonly FileType XLSB = new FileType(StringTable.GetTagName(-510278934), StringTable.GetTagName(-510278959), Common.FileFormat.Spreadsheet);

        /// <summary>
        /// Represents Open Document Spreadsheet file format.
        /// </summary>
        public static readonly FileType ODS = new FileType(StringTable.GetTagName(-510278947), StringTable.GetTagName(-510278978), Common.FileFormat.Spreadsheet);


        /// <summary>
        /// Represents Microsoft Word file format.
        /// </summary>
        public static readonly FileType DOC = new FileType(StringTable.GetTagName(-510279029), StringTable.GetTagName(-510279067), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Microsoft Word Open XML file format.
        /// </summary>
        public static readonly FileType DOCX = new FileType(StringTable.GetTagName(-510279054), StringTable.GetTagName(-510279077), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Microsoft Word template file format.
        /// </summary>
        public static readonly FileType DOT = new FileType(StringTable.GetTagName(-510279129), StringTable.GetTagName(-510279160), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Microsoft Word Open XML template file format.
        /// </summary>
        public static readonly FileType DOTX = new FileType(StringTable.GetTagName(-510279147), StringTable.GetTagName(-510279227), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Microsoft Word Open XML Macro-Enabled Document file format.
        /// </summary>
        public static readonly FileType DOCM = new FileType(StringTable.GetTagName(-510279215), StringTable.GetTagName(-510279292), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Microsoft Word Open XML Macro-Enabled Template file format.
        /// </summary>
        public static readonly FileType DOTM = new FileType(StringTable.GetTagName(-510279280), StringTable.GetTagName(-510279342), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Open Document Text file format.
        /// </summary>
        public static readonly FileType ODT = new FileType(StringTable.GetTagName(-510279330), StringTable.GetTagName(-510279370), Common.FileFormat.WordProcessing);

        /// <summary>
        /// Represents Tagged Image File Format.
        /// </summary>
        public static readonly FileType TIF = new FileType(StringTable.GetTagName(-510279421), StringTable.GetTagName(-510279401), Common.FileFormat.Tiff);

        /// <summary>
        /// Represents Tagged Image File Format.
        /// </summary>
        public static readonly FileType TIFF = new FileType(StringTable.GetTagName(-510279396), StringTable.GetTagName(-510279427), Common.FileFormat.Tiff);


        /// <summary>
        /// Represents Joint Photographic Experts Group file format.
        /// </summary>
        public static readonly FileType JPEG = new FileType(StringTable.GetTagName(-510279479), StringTable.GetTagName(-510279464), Common.FileFormat.Jpeg);

        /// <summary>
        /// Represents Joint Photographic Experts Group file format.
        /// </summary>
        public static readonly FileType JPG = new FileType(StringTable.GetTagName(-510279479), StringTable.GetTagName(-510279516), Common.FileFormat.Jpeg);

        /// <summary>
        /// Represents Joint Photographic Experts Group file format.
        /// </summary>
        public static readonly FileType JPE = new FileType(StringTable.GetTagName(-510279479), StringTable.GetTagName(-510279503), Common.FileFormat.Jpeg);

        /// <summary>
        /// Represents Adobe Photoshop Document file format.
        /// </summary>
        public static readonly FileType PSD = new FileType(StringTable.GetTagName(-510279490), StringTable.GetTagName(-510279521), Common.FileFormat.Psd);

        /// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType JP2 = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279612), Common.FileFormat.Jpeg2000);

        /// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType J2K = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279599), Common.FileFormat.Jpeg2000);

		/// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType JPF = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279586), Common.FileFormat.Jpeg2000);

		/// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType JPX = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279637), Common.FileFormat.Jpeg2000);

		/// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType JPM = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279632), Common.FileFormat.Jpeg2000);

		/// <summary>
        /// Represents JPEG 2000 file format.
        /// </summary>
        public static readonly FileType MJ2 = new FileType(StringTable.GetTagName(-510279580), StringTable.GetTagName(-510279619), Common.FileFormat.Jpeg2000);


        /// <summary>
        /// Represents GIF file format.
        /// </summary>
        public static readonly FileType GIF = new FileType(StringTable.GetTagName(-510279670), StringTable.GetTagName(-510277646), Common.FileFormat.Gif);

        /// <summary>
        /// Represents Portable Network Graphics file format.
        /// </summary>
        public static readonly FileType PNG = new FileType(StringTable.GetTagName(-510277633), StringTable.GetTagName(-510277665), Common.FileFormat.Png);

        /// <summary>
        /// Represents Windows Bitmap.
        /// </summary>
        public static readonly FileType BMP = new FileType(StringTable.GetTagName(-510277724), StringTable.GetTagName(-510277697), Common.FileFormat.Bmp);


        /// <summary>
        /// Represents Windows Meta-File format.
        /// </summary>
        public static readonly FileType WMF = new FileType(StringTable.GetTagName(-510277756), StringTable.GetTagName(-510277731), Common.FileFormat.Wmf);

        /// <summary>
        /// Represents Enchanced Meta-File format.
        /// </summary>
        public static readonly FileType EMF = new FileType(StringTable.GetTagName(-510277782), StringTable.GetTagName(-510277814), Common.FileFormat.Emf);


        /// <summary>
        /// Represents DjVu file format.
        /// </summary>
        public static readonly FileType DJVU = new FileType(StringTable.GetTagName(-510277801), StringTable.GetTagName(-510277850), Common.FileFormat.DjVu);

        /// <summary>
        /// Represents DjVu file format.
        /// </summary>
        public static readonly FileType DJV = new FileType(StringTable.GetTagName(-510277801), StringTable.GetTagName(-510277838), Common.FileFormat.DjVu);


        /// <summary>
        /// Represents Visio Format file format.
        /// </summary>
        public static readonly FileType VDX = new FileType(StringTable.GetTagName(-510277825), StringTable.GetTagName(-510277862), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft Visio file format.
        /// </summary>
        public static readonly FileType VSD = new FileType(StringTable.GetTagName(-510277913), StringTable.GetTagName(-510277890), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft Visio Drawing file format.
        /// </summary>
        public static readonly FileType VSDX = new FileType(StringTable.GetTagName(-510277941), StringTable.GetTagName(-510277921), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft Visio Stencil file format.
        /// </summary>
        public static readonly FileType VSS = new FileType(StringTable.GetTagName(-510277973), StringTable.GetTagName(-510278014), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft Visio Stencil file format.
        /// </summary>
        public static readonly FileType VSX = new FileType(StringTable.GetTagName(-510278001), StringTable.GetTagName(-510278038), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft Visio Template file format.
        /// </summary>
        public static readonly FileType VTX = new FileType(StringTable.GetTagName(-510278025), StringTable.GetTagName(-510278059), Common.FileFormat.Diagram);

        /// <summary>
        /// Represents Microsoft OneNote Note file format.
        /// </summary>
        public static readonly FileType ONE = new FileType(StringTable.GetTagName(-510278110), StringTable.GetTagName(-510278138), Common.FileFormat.Note);

        /// <summary>
        /// Represents Microsoft Project file format.
        /// </summary>
        public static readonly FileType MPP = new FileType(StringTable.GetTagName(-510278125), StringTable.GetTagName(-510278162), Common.FileFormat.ProjectManagement);

        /// <summary>
        /// Represents Microsoft Project file format.
        /// </summary>
        public static readonly FileType MPT = new FileType(StringTable.GetTagName(-510278149), StringTable.GetTagName(-510278179), Common.FileFormat.ProjectManagement);

        /// <summary>
        /// Represents Waveform Audio Format file format.
        /// </summary>
        public static readonly FileType WAV = new FileType(StringTable.GetTagName(-510278230), StringTable.GetTagName(-510278263), Common.FileFormat.Wav);

        /// <summary>
        /// Represents MPEG-3 file format.
        /// </summary>
        public static readonly FileType MP3 = new FileType(StringTable.GetTagName(-510278250), StringTable.GetTagName(-510278287), Common.FileFormat.Mp3);

        /// <summary>
        /// Represents Resource Interchange File Format.
        /// </summary>
        public static readonly FileType AVI = new FileType(StringTable.GetTagName(-510278274), StringTable.GetTagName(-510278308), Common.FileFormat.Avi);

        /// <summary>
        /// Represents Flash Video file format.
        /// </summary>
        public static readonly FileType FLV = new FileType(StringTable.GetTagName(-510278359), StringTable.GetTagName(-510278400), Common.FileFormat.Flv);

        /// <summary>
        /// Represents Advanced Systems Format file format.
        /// </summary>
        public static readonly FileType ASF = new FileType(StringTable.GetTagName(-510278387), StringTable.GetTagName(-510278414), Common.FileFormat.Asf);

		/// <summary>
        /// Represents QuickTime movie file format.
        /// </summary>
        public static readonly FileType MOV = new FileType(StringTable.GetTagName(-510278401), StringTable.GetTagName(-510278437), Common.FileFormat.Mov);

		/// <summary>
        /// Represents QuickTime movie file format.
        /// </summary>
        public static readonly FileType QT = new FileType(StringTable.GetTagName(-510278401), StringTable.GetTagName(-510278496), Common.FileFormat.Mov);

        /// <summary>
        /// Represents Matroska Media Container file format.
        /// </summary>
        public static readonly FileType MKA = new FileType(StringTable.GetTagName(-510278482), StringTable.GetTagName(-510278524), Common.FileFormat.Matroska);

		/// <summary>
        /// Represents Matroska Media Container file format.
        /// </summary>
        public static readonly FileType MKV = new FileType(StringTable.GetTagName(-510278511), StringTable.GetTagName(-510278545), Common.FileFormat.Matroska);

		/// <summary>
        /// Represents Matroska Media Container file format.
        /// </summary>
        public static readonly FileType MK3D = new FileType(StringTable.GetTagName(-510278540), StringTable.GetTagName(-510278569), Common.FileFormat.Matroska);

		/// <summary>
        /// Represents Matroska Media Container file format.
        /// </summary>
        public static readonly FileType WEBM = new FileType(StringTable.GetTagName(-510278511), StringTable.GetTagName(-510278621), Common.FileFormat.Matroska);


        /// <summary>
        /// Represents Zip Compress file format.
        /// </summary>
        public static readonly FileType ZIP = new FileType(StringTable.GetTagName(-510278609), StringTable.GetTagName(-510278651), Common.FileFormat.Zip);

        /// <summary>
        /// Represents Zipx Compress file format.
        /// </summary>
        public static readonly FileType ZIPX = new FileType(StringTable.GetTagName(-510278609), StringTable.GetTagName(-510278638), Common.FileFormat.Zip);

        /// <summary>
        /// Represents Java Archive file format.
        /// </summary>
        public static readonly FileType JAR = new FileType(StringTable.GetTagName(-510278609), StringTable.GetTagName(-510278626), Common.FileFormat.Zip);


        /// <summary>
        /// Represents vCard file format.
        /// </summary>
        public static readonly FileType VCF = new FileType(StringTable.GetTagName(-510276629), StringTable.GetTagName(-510276671), Common.FileFormat.VCard);

        /// <summary>
        /// Represents vCard file format.
        /// </summary>
        public static readonly FileType VCR = new FileType(StringTable.GetTagName(-510276629), StringTable.GetTagName(-510276658), Common.FileFormat.VCard);


        /// <summary>
        /// Represents .EPUB file format.
        /// </summary>
        public static readonly FileType EPUB = new FileType(StringTable.GetTagName(-510276645), StringTable.GetTagName(-510276682), Common.FileFormat.Epub);


        /// <summary>
        /// Represents OpenType and TrueType font file format.
        /// </summary>
        public static readonly FileType TTF = new FileType(StringTable.GetTagName(-510276734), StringTable.GetTagName(-510276711), Common.FileFormat.OpenType);

        /// <summary>
        /// Represents OpenType and TrueType font file format.
        /// </summary>
        public static readonly FileType TTC = new FileType(StringTable.GetTagName(-510276762), StringTable.GetTagName(-510276790), Common.FileFormat.OpenType);

        /// <summary>
        /// Represents OpenType and TrueType font file format.
        /// </summary>
        public static readonly FileType OTF = new FileType(StringTable.GetTagName(-510276777), StringTable.GetTagName(-510276818), Common.FileFormat.OpenType);

        /// <summary>
        /// Represents OpenType and TrueType font file format.
        /// </summary>
        public static readonly FileType OTC = new FileType(StringTable.GetTagName(-510276805), StringTable.GetTagName(-510276833), Common.FileFormat.OpenType);


        /// <summary>
        /// Represents DXF file format.
        /// </summary>
        public static readonly FileType DXF = new FileType(StringTable.GetTagName(-510276892), StringTable.GetTagName(-510276919), Common.FileFormat.Dxf);

        /// <summary>
        /// Represents DWG file format.
        /// </summary>
        public static readonly FileType DWG = new FileType(StringTable.GetTagName(-510276906), StringTable.GetTagName(-510276934), Common.FileFormat.Dwg);


        /// <summary>
        /// Represents EML file format.
        /// </summary>
        public static readonly FileType EML = new FileType(StringTable.GetTagName(-510276985), StringTable.GetTagName(-510277024), Common.FileFormat.Eml);

        /// <summary>
        /// Represents MSG file format.
        /// </summary>
        public static readonly FileType MSG = new FileType(StringTable.GetTagName(-510277011), StringTable.GetTagName(-510277040), Common.FileFormat.Msg);

        /// <summary>
        /// Represents WebP file format.
        /// </summary>
        public static readonly FileType WEBP = new FileType(StringTable.GetTagName(-510277027), StringTable.GetTagName(-510277076), Common.FileFormat.WebP);

        /// <summary>
        /// Represents Dicom file format.
        /// </summary>
        public static readonly FileType DICOM = new FileType(StringTable.GetTagName(-510277064), StringTable.GetTagName(-510277106), Common.FileFormat.Dicom);

        /// <summary>
        /// Represents Heif file format.
        /// </summary>
        public static readonly FileType HEIF = new FileType(StringTable.GetTagName(-510277095), StringTable.GetTagName(-510277181), Common.FileFormat.Heif);

        /// <summary>
        /// Represents Heif file format.
        /// </summary>
        public static readonly FileType HEIC = new FileType(StringTable.GetTagName(-510277095), StringTable.GetTagName(-510277169), Common.FileFormat.Heif);


        /// <summary>
        /// Represents DNG file format.
        /// </summary>
        public static readonly FileType DNG = new FileType(StringTable.GetTagName(-510277157), StringTable.GetTagName(-510277186), Common.FileFormat.Dng);

        /// <summary>
        /// Represents CR2 file format.
        /// </summary>
        public static readonly FileType CR2 = new FileType(StringTable.GetTagName(-510277237), StringTable.GetTagName(-510277251), Common.FileFormat.Cr2);

        /// <summary>
        /// Represents CRW file format.
        /// </summary>
        public static readonly FileType CRW;

        /// <summary>
        /// Private, so the static fields are the only instances. Equals is not overridden, so two
        /// FileType values are the same type only when they are the same reference. Several types
        /// share one format and even one description key, such as JPEG, JPG and JPE, or the six
        /// JPEG 2000 entries. Between such types, only the extension key and the ordinal differ.
        /// </summary>
        private FileType(string description, string extension, FileFormat fileFormat)
        {
            this.description = description;
            this.extension = extension;
            this.fileFormat = fileFormat;

            // Reads the shared counter, then advances it. This only runs while the type
            // initializer builds the static fields, and the runtime executes that initializer
            // once, so no two instances can get the same ordinal.
            ordinal = nextOrdinal;
            ++nextOrdinal;
        }

        /// <summary>
        /// Runs after every static field initializer above has finished, so each field read below
        /// already holds its instance.
        /// </summary>
        static FileType()
        {
            // Entries follow declaration order, so each entry's index equals its ordinal, with
            // Unknown at index 0 and ordinal 0. A new type needs a field above and an entry here
            // at the matching position to keep index and ordinal aligned. A type reaches
            // GetSupportedFileTypes only through an entry in this array.
            AllTypes = new FileType[]
            {
                Unknown,

                TORRENT,

                PDF,

                PPT,
                PPTX,
                POTX,
                PPTM,
                POTM,
                PPS,
                PPSX,
                PPSM,
                POT,

                XLS,
                XLSX,
                XLSM,
                XLT,
                XLTX,
                XLTM,
                XLSB,
                ODS,

                DOC,
                DOCX,
                DOT,
                DOTX,
                DOCM,
                DOTM,
                ODT,

                TIF,
                TIFF,

                JPEG,
                JPG,
                JPE,
                PSD,

                JP2,
                J2K,
                JPF,
                JPX,
                JPM,
                MJ2,

                GIF,
                PNG,
                BMP,

                WMF,
                EMF,

                DJVU,
                DJV,

                VDX,
                VSD,
                VSDX,
                VSS,
                VSX,
                VTX,

                ONE,
                MPP,
                MPT,

                WAV,
                MP3,
                AVI,
                FLV,
                ASF,
                MOV,
                QT,
                MKA,
                MKV,
                MK3D,
                WEBM,

                ZIP,
                ZIPX,
                JAR,
                
                VCF,
                VCR,
                
                EPUB,

                TTF,
                TTC,
                OTF,
                OTC,

                DXF,
                DWG,

                EML,
                MSG,

                WEBP,

                DICOM,

                HEIF,
                HEIC,

                DNG,

                CR2
            };
        }

        /// <summary>
        /// Gets the description of the File type.
        /// </summary>
        /// <value>The description of the file type.</value>
        public string Description 
        {
            get
		    {
			    var file = this;
			    return file.description;
		    }
        }

        /// <summary>
        /// Gets the file type extension.
        /// </summary>
        /// <value>The file type extension.</value>
        public string Extension 
        {
            get
		    {
			    var file = this;
			    return file.extension;
		    }
        }

        /// <summary>
        /// The format of the File.
        /// </summary>
        public FileFormat FileFormat 
        {
            // Groups aliases under one format. TIF and TIFF both report Tiff, and JPEG, JPG and
            // JPE all report Jpeg.
            get
		    {
			    var file = this;
			    return file.fileFormat;
		    }
        }

        /// <summary>
        /// Outputs File extension as string representation.
        /// </summary>
        /// <returns>The File type extension.</returns>
        public override string   ToString()
        {
            // Returns the extension, not the description, so Unknown renders as an empty string.
            var file = this;
            return file.extension;
        }

        /// <summary>
        /// Equals this type's index in AllTypes as long as the field declarations and the array
        /// entries stay in the same order.
        /// </summary>
        internal int GetOrdinal()
        {
            var file = this;
            return file.ordinal;
        }

        /// <summary>
		/// Gets all supported file types.
		/// </summary>
		/// <returns>Array of <see cref="FileType" />.</returns>
		public static IEnumerable<FileType> GetSupportedFileTypes()
        {
            // Returns AllTypes as built in the static constructor, in ordinal order, with Unknown
            // as the first entry.
            return AllTypes;
        }
    }
}
