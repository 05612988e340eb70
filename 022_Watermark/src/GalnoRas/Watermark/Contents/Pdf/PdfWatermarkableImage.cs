/*
 * An image that can be watermarked and is stored in one or more PDF image collections. It is
 * created either from raw bytes, kept in a buffer until AddTo writes them into a collection, or
 * from an image that already sits in a collection. A dictionary records the name it has in each
 * collection it is attached to. Reading or replacing the image data requires at least one
 * attachment; without one, a DetachedImageException is logged and thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Exceptions;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public class PdfWatermarkableImage : WatermarkableImage
    {
        /// <summary>
        /// One name per collection; Attach ignores a second name for a collection that is already
        /// present.
        /// </summary>
        private readonly IDictionary<XImageCollection, string> _imageNames = new Dictionary<XImageCollection, string>();
        /// <summary>
        /// Holds the raw bytes until AddTo stores them, after which it is null.
        /// </summary>
        private byte[] buffer;
        private XImage model;

        /// <summary>
        /// Content is passed as null here and is set later by the shape's image setter through
        /// SetContent.
        /// </summary>
        public PdfWatermarkableImage(byte[] imageData)
            : base(null)
        {
            Guard.ArgumentNotNull<byte[]>("imageData", imageData);
            buffer = imageData;
        }

        private PdfWatermarkableImage(XImageCollection collection, string name, PdfContent pdfContent)
            : base(pdfContent)
        {
            this.SetXImage(collection[name]);
            this.Attach(collection, name);
        }

        internal XImage GetXImage() => model;

        private void SetXImage(XImage image) => model = image;

        /// <summary>
        /// Looks up the wrapper that the content already holds for the named image. If there is
        /// none, it creates and registers one; otherwise it attaches the existing wrapper to this
        /// collection, so shapes that use the same image share one wrapper.
        /// </summary>
        internal static PdfWatermarkableImage GetOrCreate(XImageCollection collection, string value, PdfContent pdfContent)
        {
            PdfWatermarkableImage cached = pdfContent.FindImage(collection[value]);

            if (cached == null)
            {
                cached = new PdfWatermarkableImage(collection, value, pdfContent);
                pdfContent.AddImage(cached);
            }
            else
            {
                cached.Attach(collection, value);
            }

            return cached;
        }

        /// <summary>
        /// Walks the attachments until it finds a collection whose named image is the same object
        /// as this wrapper's XImage. That entry is replaced with the new bytes and the XImage is
        /// read again from the collection; only this first match is replaced.
        /// </summary>
        internal override void SetImageDataCore(byte[] value)
        {
            EnsureAttached();

            IEnumerator<KeyValuePair<XImageCollection, string>> enumerator = default(IEnumerator<KeyValuePair<XImageCollection, string>>);
            var stream = new MemoryStream(value);
            try
            {
                enumerator = _imageNames.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    XImage pdfImage;
                    int num;
                    KeyValuePair<XImageCollection, string> current = enumerator.Current;
                    XImageCollection key = current.Key;

                    var value1 = current.Value;

                    pdfImage = PdfAssistant.FindImage(key, value1);
                    if (pdfImage == null || !pdfImage.IsTheSameObject(GetXImage()))
                    {
                        continue;
                    }

                    // Replace takes a numeric position, so the name is first turned into its
                    // index.
                    num = FindImageIndex(key, value1);

                    key.Replace(num, stream);
                    SetXImage(key[value1]);
                    return;
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }

                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        internal override byte[] GetImageDataCore()
        {
            EnsureAttached();
            return PdfAssistant.GetImageData(GetXImage());
        }

        internal void Attach(XImageCollection collection, string name)
        {
            if (!_imageNames.ContainsKey(collection))
            {
                _imageNames.Add(collection, name);
            }
        }

        internal void Detach(XImageCollection collection)
        {
            if (_imageNames.ContainsKey(collection))
            {
                _imageNames.Remove(collection);
            }
        }

        /// <summary>
        /// Only an image built from bytes that has no XImage and no attachments can be added; every
        /// other case throws InvalidOperationException.
        /// </summary>
        internal string AddTo(XImageCollection collection)
        {
            if (GetXImage() == null && buffer != null && _imageNames.Count == 0)
            {
                using (var stream = new MemoryStream(buffer))
                {
                    string result = collection.Add(stream);
                    SetXImage(collection[result]);
                    Attach(collection, result);
                    buffer = null;

                    return result;
                }
            }
            throw new InvalidOperationException("watermarkableImageContent");
        }

        /// <summary>
        /// Scans the collection from 1 to Count and compares each image's name in the collection;
        /// throws if the name is not found.
        /// </summary>
        private static int FindImageIndex(XImageCollection collection, string name)
        {
            var loop = 1;
            while (true)
            {
                if (loop > collection.Count)
                {
                    break;
                }

                if (collection[loop].GetNameInCollection() == name)
                {
                    return loop;
                }
                loop = checked(loop + 1);
            }
            throw new InvalidOperationException("watermarkableImageContent");
        }

        private void EnsureAttached()
        {
            if (_imageNames.Count != 0)
            {
                return;
            }

            DetachedImageException detachedImageException = new DetachedImageException();
            WatermarkerSettings watermarkerSettings = GetWatermarkerSettings();
            // Logged only when watermarker settings are available; the exception is thrown either
            // way.
            watermarkerSettings?.Log(detachedImageException, "Tries", new object[0]);
            throw detachedImageException;
        }
    }
}
