using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for audio documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.AudioFileType}" />
    [Serializable]
    public class AudioConvertOptions : ConvertOptions<AudioFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AudioConvertOptions"/> class.        
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="AudioFileType">AudioFileTypes Mp3</see> </item>
        /// </list>
        /// </remarks>
        public AudioConvertOptions()
        {
            this.Format = AudioFileType.Mp3;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
        }
    }
}
