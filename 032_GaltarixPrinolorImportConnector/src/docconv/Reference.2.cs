// The rest of the docconv (document conversion) SOAP proxy whose service class is in
// 031_GaltarixPRINOLORImportConnector/src/docconv/Reference.Designer.cs: the enumerations, message
// parts and async completion types it names, written from their users.
namespace Galtarix.PRINOLOR.ImportConnector.docconv {
    using System.Xml.Serialization;

    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum ScaleToType {
        UNSPECIFIED,
        DISABLED,
        A4,
        LETTER,
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum ConversionDetailsTypeImageCoding {
        ANY,
        BW,
        GRAY,
        COLOR,
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum ConversionDetailsTypePDFACompliance {
        PDFA1b,
        PDFA2b,
        PDFA3b,
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum ConversionDetailsTypePageOrientation {
        DEFAULT,
        PORTRAIT,
        LANDSCAPE,
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum ConversionDetailsTypeOutputContent {
        CONVERTED,
        ORIGINAL,
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public enum CombineOptionsTypeCombineTo {
        PDF,
        TIF,
    }

    /// <summary>
    /// A file sent for conversion.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class ConvertToBinaryContent {
        [XmlElement(DataType="base64Binary")]
        public byte[] FileContent { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// A file sent to be combined with others.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class CombineBinariesContent {
        [XmlElement(DataType="base64Binary")]
        public byte[] FileContent { get; set; }

        public string FileName { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class CombineBinaries {
        public CombineOptionsType CombineOptions { get; set; }

        [XmlElement("Content")]
        public CombineBinariesContent[] Content { get; set; }
    }

    /// <summary>
    /// One converted file.
    /// </summary>
    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class BinaryAlternativeType {
        public string FileName { get; set; }

        [XmlElement(DataType="base64Binary")]
        public byte[] Content { get; set; }
    }

    /// <summary>
    /// The conversions the server made of one file, one per requested format.
    /// </summary>
    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class AlternativesType {
        public BinaryAlternativeType PDF { get; set; }

        public BinaryAlternativeType TIF { get; set; }

        public BinaryAlternativeType MSG { get; set; }

        public BinaryAlternativeType EML { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class ConvertToBinaryResponse {
        public AlternativesType Alternatives { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class CombineBinariesResponse {
        public AlternativesType Alternatives { get; set; }
    }

    /// <summary>
    /// An archive (or container) to unpack.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class unzip {
        [XmlElement(DataType="base64Binary")]
        public byte[] binary { get; set; }

        public string extension { get; set; }
    }

    /// <summary>
    /// A multi-page document to split into single pages.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class SplitPages {
        [XmlElement(DataType="base64Binary")]
        public byte[] binary { get; set; }

        public string extension { get; set; }
    }

    /// <summary>
    /// The parts an unzip or split produced.
    /// </summary>
    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    [XmlRoot(Namespace="http://www.obdera.com/XMLSchema/2004/docconv", IsNullable=false)]
    public partial class content {
        /// <summary>
        /// contentPart entries, or the XML nodes of a reply that holds no archive.
        /// </summary>
        [XmlElement("part", typeof(contentPart))]
        [XmlAnyElement]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class contentPart {
        public contentPartMimeheader mimeheader { get; set; }

        public contentPartContent content { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class contentPartContent {
        /// <summary>
        /// The part's bytes as base64 text nodes.
        /// </summary>
        public object binary { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class contentPartMimeheader {
        public contentPartMimeheaderContentdisposition contentdisposition { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/docconv")]
    public partial class contentPartMimeheaderContentdisposition {
        public string filename { get; set; }

        public string creationdate { get; set; }

        public string modificationdate { get; set; }
    }

    public delegate void ConvertCompletedEventHandler(object sender, ConvertCompletedEventArgs e);

    public partial class ConvertCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal ConvertCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ConvertToBinaryResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ConvertToBinaryResponse)(this.results[0]));
            }
        }
    }

    public delegate void CombineCompletedEventHandler(object sender, CombineCompletedEventArgs e);

    public partial class CombineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal CombineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CombineBinariesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CombineBinariesResponse)(this.results[0]));
            }
        }
    }

    public delegate void unzipCompletedEventHandler(object sender, unzipCompletedEventArgs e);

    public partial class unzipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal unzipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public content Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((content)(this.results[0]));
            }
        }
    }

    public delegate void SplitPagesCompletedEventHandler(object sender, SplitPagesCompletedEventArgs e);

    public partial class SplitPagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal SplitPagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public content Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((content)(this.results[0]));
            }
        }
    }
}
