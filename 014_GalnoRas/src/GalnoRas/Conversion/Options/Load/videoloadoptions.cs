using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Integration.Video;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Logging;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options used to load video files.
    /// </summary>
    [Serializable]
    public sealed class VideoLoadOptions : LoadOptions
    {
        /// <summary>
        /// This stays null until SetVideoConnector receives a non-null value. It is read only
        /// through GetVideoConnector.
        /// </summary>
        private IVideoConnector _videoConnector;

        /// <summary>
        /// A new instance of <see cref="VideoLoadOptions"/> class with default settings.
        /// </summary>
        public VideoLoadOptions()
        {
        }


        /// <summary>
        /// The type of the video file.
        /// </summary>
        public VideoFileType Format { get => (VideoFileType)base.Format; set => base.Format = value; }
        internal IVideoConnector GetVideoConnector()
        {
            return _videoConnector;
        }
        private void AssignVideoConnector(IVideoConnector value)
        {
            _videoConnector = value;
        }


        /// <summary>
        /// Sets video connector to load video files.
        /// </summary>
        /// <param name="videoConnector">Video Connector implementation.</param>
        public void SetVideoConnector(IVideoConnector videoConnector)
        {
            // A null argument is ignored instead of clearing the field, so once a connector is set
            // this method cannot remove it.
            if (videoConnector == null)
            {
                return;
            }

            AssignVideoConnector(videoConnector);
        }



        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format is compared, so two instances that differ only in their video connector
            // compare equal.
            return new object[] { Format };
        }
    }
}
