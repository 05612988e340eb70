using System;
using GalnoRas.Conversion.Internal.Metadata;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    //  Specifies supported data file types
    /// </summary>
    [Serializable]
    public sealed class DataFileType : FileType
    {
        /// <summary>
        /// Returns new instance of <see cref="DataFileType"/> class.
        /// </summary>
        public DataFileType()
        {
        }

        /// <summary>
        /// Both predefined instances pass Extension_Json as the second base argument, whatever
        /// extension they carry.
        /// </summary>
        private DataFileType(string extension, string description)
            : base(extension, FileTypesMapping.Extension_Json, description)
        {
        }

        /// <summary>
        /// Data file in Xml format
        /// </summary>
        public static readonly DataFileType Xml = new DataFileType(FileTypesMapping.Extension_Xml, FileTypesMapping.Extension_Xml);

        /// <summary>
        /// Data file in Json (Javascript Object Notation) format
        /// </summary>
        public static readonly DataFileType Json = new DataFileType(FileTypesMapping.Extension_Json, FileTypesMapping.Extension_Txt);

        /// <summary>
        /// Creates Load options for the current data file type
        /// </summary>
        /// <returns>Returns data load options</returns>
        internal override LoadOptions CreateLoadOptions()
        {
            // Only the Xml instance gets XmlLoadOptions. Json and any instance made by the public
            // constructor fall through to DataLoadOptions.
            if (this == Xml)
            {
                return new XmlLoadOptions();
            }
            else
            {
                return new DataLoadOptions();
            }
        }
    }
}
