using GalnoRas.Conversion.Options.Convert;
using System;
using System.IO;

namespace GalnoRas.Conversion.Integration.Video
{
    /// <summary>
    /// Video conversion processing connector. It allows to connect any desired library (say, NReco) to process video conversion operations supported by GalnoRas.Conversion API.
    /// </summary>
    public interface IVideoConnector
    {
        /// <summary>
        /// Converts video file via Video Connector.
        /// </summary>
        /// <param name="sourceStream">Source input video stream.</param>
        /// <param name="convertOptions">Video Convert options. </param>
        /// <returns>Resulted converted video stream.</returns>
        Stream ConvertVideo(Stream sourceStream, VideoConvertOptions convertOptions);
    }
}
