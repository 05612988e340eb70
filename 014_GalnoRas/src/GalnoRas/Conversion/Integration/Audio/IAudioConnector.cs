using GalnoRas.Conversion.Options.Convert;
using System;
using System.IO;

namespace GalnoRas.Conversion.Integration.Audio
{
    /// <summary>
    /// Audio conversion processing connector. It allows to connect any desired library (say, BASS) to process audio conversion operations supported by GalnoRas.Conversion API.
    /// </summary>
    public interface IAudioConnector
    {
        /// <summary>
        /// Converts audio file via Audio Connector.
        /// </summary>
        /// <param name="sourceStream">Source input audio stream.</param>
        /// <param name="convertOptions">Audio Convert options. </param>
        /// <returns>Resulted converted audio stream.</returns>
        Stream ConvertAudio(Stream sourceStream, AudioConvertOptions convertOptions);
    }
}
