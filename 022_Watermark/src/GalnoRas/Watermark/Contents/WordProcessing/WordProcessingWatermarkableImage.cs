/*
 * Holds the bytes of one image that may be referenced by several ImageData objects in a
 * word-processing document and keeps all of them in step. Writes push the bytes into every
 * registered ImageData and cache them for reads. Registering a new ImageData copies the current
 * bytes into it at once. When every ImageData has been unregistered the image counts as detached,
 * and reads and writes log through the settings, when present, and throw DetachedImageException.
 */
using System;
using System.Collections.Generic;
using ZenbeMex.Drawing;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents image in Wordprocessing documents.
    /// </summary>
    public class WordProcessingWatermarkableImage : WatermarkableImage
    {
        /// <summary>
        /// Every ImageData that shows this image; an empty list means the image is detached from
        /// the document.
        /// </summary>
        private readonly IList<ImageData> _imageData = new List<ImageData>();
        private byte[] _imageBytes;

        internal WordProcessingWatermarkableImage(Content parent, ImageData imageData, byte[] imageBytes)
            : base(parent)
        {
            // initial values
            _imageData.Add(imageData);
            // Cached copy returned by ReadImageBytes, so reads do not go back to the document.
            _imageBytes = imageBytes;
        }

        internal override void WriteImageBytes(byte[] imageBytes)
        {
            // test whether image removed from Word processing document
            ThrowExceptionIfDetached();
            // properties
            foreach (ImageData data in _imageData)
            {
                // Updated before the cache, so if the detached check throws neither the document
                // nor the cache changes.
                SetImageBytes(data, imageBytes);
            }

            _imageBytes = imageBytes;
        }

        internal override byte[] ReadImageBytes()
        {
            // test whether image removed from Word processing document
            ThrowExceptionIfDetached();
            return _imageBytes;
        }

        internal void RegisterImageData(ImageData imageData)
        {
            // Registering the same ImageData twice has no effect, so it never receives the bytes
            // twice or appears twice in the list.
            if (!_imageData.Contains(imageData))
            {
                _imageData.Add(imageData);
                // Brings the newly added reference in line with the image's current bytes,
                // including any earlier writes.
                SetImageBytes(imageData, _imageBytes);
            }
        }

        internal void UnregisterImageData(ImageData imageData)
        {
            if (_imageData.Contains(imageData))
            {
                // Removing the last reference leaves the list empty, after which ReadImageBytes
                // and WriteImageBytes throw.
                _imageData.Remove(imageData);
            }
        }

        private static void SetImageBytes(ImageData imageData, byte[] imageBytes)
        {
            imageData.ImageBytes = imageBytes;
        }

        private void ThrowExceptionIfDetached()
        {
            if (_imageData.Count == 0)
            {
                var exception = new DetachedImageException();
                WatermarkerSettings settings = GetSettings();
                settings?.LogError(exception, StringLookup.GetString(1145196742), Array.Empty<object>());
                throw exception;
            }
        }
    }
}
