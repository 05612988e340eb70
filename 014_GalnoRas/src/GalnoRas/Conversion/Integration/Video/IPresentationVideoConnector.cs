using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Conversion.Integration.Video
{
    /// <summary>
    /// Presentation Video conversion processing connector. It allows to connect any desired library (say, NReco) 
    /// to process presentation video conversion operations supported by GalnoRas.Conversion API.
    /// </summary>
    public interface IPresentationVideoConnector
    {
        /// <summary>
        /// Converts a set of PNG frames into a video file using the specified conversion options.
        /// This method takes PNG frames and encodes them into a single video output stream.
        /// </summary>
        /// <param name="pngFrames">A list of Streams representing PNG images that will be compiled into a video.</param>
        /// <param name="convertOptions">The video conversion options, including parameters such as resolution, bitrate, frame rate, and more.</param>
        /// <returns>A stream containing the generated video data.</returns>
        System.IO.Stream CreateVideoFromPngFrames(List<System.IO.Stream> pngFrames, VideoConvertOptions convertOptions);
    }
}
