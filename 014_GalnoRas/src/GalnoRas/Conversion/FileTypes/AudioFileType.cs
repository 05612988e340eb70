using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Audio File Type
    /// </summary>
    [Serializable]
    public sealed class AudioFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AudioFileType"/> class.
        /// </summary>
        public AudioFileType()
        {
        }

        /// <summary>
        /// Private so the catalogue below is the only source of audio instances; every one gets the
        /// "Audio" family.
        /// </summary>
        private AudioFileType(string extension, string fileFormat) : base(extension, "Audio", fileFormat)
        {
        }

        #region ====== Audio ======

        /// <summary>
        /// The Mp3
        /// </summary>
        public static readonly AudioFileType Mp3 = new AudioFileType("mp3", "audio/mpeg");

        /// <summary>
        /// The Aac
        /// </summary>
        public static readonly AudioFileType Aac = new AudioFileType("aac", "audio/aac");

        /// <summary>
        /// The Aiff
        /// </summary>
        public static readonly AudioFileType Aiff = new AudioFileType("aiff", "audio/aiff");

        /// <summary>
        /// The Flac
        /// </summary>
        public static readonly AudioFileType Flac = new AudioFileType("flac", "audio/flac");

        /// <summary>
        /// The M4a
        /// </summary>
        public static readonly AudioFileType M4a = new AudioFileType("m4a", "audio/mp4");

        /// <summary>
        /// The Wma
        /// </summary>
        public static readonly AudioFileType Wma = new AudioFileType("wma", "audio/x-ms-wma");

        /// <summary>
        ///  The Ac3
        /// </summary>
        public static readonly AudioFileType Ac3 = new AudioFileType("ac3", "audio/ac3");

        /// <summary>
        /// The Ogg
        /// </summary>
        public static readonly AudioFileType Ogg = new AudioFileType("ogg", "audio/ogg");

        /// <summary>
        /// The Wav
        /// </summary>
        public static readonly AudioFileType Wav = new AudioFileType("wav", "audio/wav");

        #endregion
        
        #region ====== internal ======

        /// <summary>
        /// Each audio type loads through its own options object, tagged with this instance as the
        /// format.
        /// </summary>
        internal override LoadOptions CreateLoadOptions()
        {
            return new AudioLoadOptions { Format = this };
        }

        /// <summary>
        /// The convert options carry this instance as the target format, so converting to Wav
        /// produces wav output.
        /// </summary>
        internal override ConvertOptions CreateConvertOptions()
        {
            return new AudioConvertOptions { Format = this };
        }
        #endregion
    }
}
