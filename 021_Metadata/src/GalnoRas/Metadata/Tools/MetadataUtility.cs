using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Formats;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.Xmp;

namespace GalnoRas.Metadata.Tools
{
    /// <summary>
    /// Metadata utility class.
    /// </summary>
    public static class MetadataUtility
    {
        /// <summary>
        /// Extracts the metadata from specified stream.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <returns>
        /// Returns collection of metadata objects.
        /// </returns>
        public static Metadata[] ExtractMetadata(Stream stream)
        {
            // Validate input
            if (stream == null)
            {
                // The public overloads reject null with a message; the private overloads repeat
                // the check so they can also be called directly.
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            // A null type means no filtering, so every metadata block of the recognised format is
            // returned.
            return ExtractMetadata(stream, null);
        }

        /// <summary>
        /// Extracts the metadata from file.
        /// </summary>
        /// <param name="path">File path to read from.</param>
        /// <returns>
        /// Returns collection of metadata objects.
        /// </returns>
        public static Metadata[] ExtractMetadata(string path)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            // The result is captured inside the using block so the file is closed before
            // returning, including when extraction throws.
            Metadata[] retValue;
            using (FileStream stream = File.OpenRead(path))
            {
                retValue = ExtractMetadata(stream, null);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts the specific metadata from specified stream.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        /// <returns>
        /// Returns collection of metadata objects.
        /// </returns>
        public static Metadata ExtractSpecificMetadata(Stream stream, MetadataType metadataType)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            Metadata[] metadata = ExtractMetadata(stream, metadataType);
            // The private overload returns zero or one element when a type is given, so null means
            // the format was not recognised or holds no block of that type.
            return metadata.Length == 1 ? metadata[0] : null;
        }

        /// <summary>
        /// Extracts the specific metadata from file.
        /// </summary>
        /// <param name="path">File path to read from.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        /// <returns>
        /// Returns collection of metadata objects.
        /// </returns>
        public static Metadata ExtractSpecificMetadata(string path, MetadataType metadataType)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            // Same rule as the stream overload: null when nothing of the requested type is found.
            Metadata retValue;
            using (FileStream stream = File.OpenRead(path))
            {
                Metadata[] metadata = ExtractMetadata(stream, metadataType);
                retValue = metadata.Length == 1 ? metadata[0] : null;
            }
            return retValue;
        }

        /// <summary>
        /// Extracts the document properties from specified stream.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <returns>
        /// Returns collection of document properties.
        /// </returns>
        public static MetadataProperties.MetadataPropertyCollection ExtractDocumentProperties(Stream stream)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }

            // An unrecognised format or one without document properties gives an empty collection,
            // not null.
            return ExtractDocumentProperties(stream, null);
        }

        /// <summary>
        /// Extracts the document properties from file.
        /// </summary>
        /// <param name="path">File path to read from.</param>
        /// <returns>
        /// Returns collection of document properties.
        /// </returns>
        public static MetadataProperties.MetadataPropertyCollection ExtractDocumentProperties(string path)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            MetadataProperties.MetadataPropertyCollection retValue;
            using (FileStream stream = File.OpenRead(path))
            {
                retValue = ExtractDocumentProperties(stream, null);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts the XMP package from specified stream.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <returns>
        /// Returns collection of XMP tags.
        /// </returns>
        public static XmpPacketWrapper ExtractXmpPackage(Stream stream)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            // Null when the format is not recognised or does not expose XMP, so callers must check
            // before use.
            return ReadXmpPackage(stream);
        }

        /// <summary>
        /// Extracts the XMP package from file.
        /// </summary>
        /// <param name="path">File path to read from.</param>
        /// <returns>
        /// Returns collection of XMP tags.
        /// </returns>
        public static XmpPacketWrapper ExtractXmpPackage(string path)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            XmpPacketWrapper retValue;
            using (FileStream stream = File.OpenRead(path))
            {
                retValue = ReadXmpPackage(stream);
            }
            return retValue;
        }

        /// <summary>
        /// Extracts the XMP properties from specified stream.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <returns>
        /// Returns collection of XMP tags.
        /// </returns>
        public static XmpProperties ExtractXmpProperties(Stream stream)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            // Same null rule as the XMP package readers.
            return ReadXmpProperties(stream);
        }

        /// <summary>
        /// Extracts the XMP properties from file.
        /// </summary>
        /// <param name="path">File path to read from.</param>
        /// <returns>
        /// Returns collection of XMP tags.
        /// </returns>
        public static XmpProperties ExtractXmpProperties(string path)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            XmpProperties retValue;
            using (FileStream stream = File.OpenRead(path))
            {
                retValue = ReadXmpProperties(stream);
            }
            return retValue;
        }

        /// <summary>
        /// Cleans the metadata from stream.
        /// </summary>
        /// <param name="stream">Stream to clean.</param>
        public static void CleanMetadata(Stream stream)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            // Only a FileStream is written back; for any other stream the metadata is cleared in
            // memory and nothing is saved.
            CleanStreamMetadata(stream);
        }

        /// <summary>
        /// Cleans the metadata from file.
        /// </summary>
        /// <param name="path">File path to clean.</param>
        public static void CleanMetadata(string path)
        {
            // Validate input
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }

            // The file is opened for reading only; the cleaned document is written by Save through
            // the file's path, not through this stream.
            using (FileStream stream = File.OpenRead(path))
            {
                CleanStreamMetadata(stream);
            }
        }

        /// <summary>
        /// Save metadata to stream.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="metadataArray">Metadata array to save.</param>
        public static void UpdateMetadata(Stream stream, Metadata[] metadataArray)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            if (metadataArray == null)
            {
                throw new ArgumentNullException("metadataArray", ExceptionMessages.MetadataArrayCannotBeNull);
            }
            // A null save path makes the private overload write back to the stream's own file.
            UpdateMetadata(stream, metadataArray, null);
        }

        /// <summary>
        /// Save metadata to file.
        /// </summary>
        /// <param name="path">Path to file.</param>
        /// <param name="metadataArray">Metadata array to save.</param>
        public static void UpdateMetadata(string path, Metadata[] metadataArray)
        {
            // Passing null as saveToPath overwrites the source file in place.
            UpdateMetadata(path, metadataArray, null);
        }

        /// <summary>
        /// Save metadata to file.
        /// </summary>
        /// <param name="path">Path to file.</param>
        /// <param name="metadataArray">Metadata array to save.</param>
        /// <param name="saveToPath">Path where modified file is to be saved.</param>
        internal static void UpdateMetadata(string path, Metadata[] metadataArray, string saveToPath)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }
            if (metadataArray == null)
            {
                throw new ArgumentNullException("metadataArray", ExceptionMessages.MetadataArrayCannotBeNull);
            }
            // The stream is only read here; output goes to saveToPath, or to this file's path when
            // saveToPath is null.
            using (FileStream stream = File.OpenRead(path))
            {
                UpdateMetadata(stream, metadataArray, saveToPath);
            }
        }

        /// <summary>
        /// Save metadata to stream.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="metadata">Metadata to save.</param>
        public static void UpdateMetadata(Stream stream, Metadata metadata)
        {
            // Validate input
            if (stream == null)
            {
                throw new ArgumentNullException("stream", ExceptionMessages.ParameterCannotBeNull);
            }
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata", ExceptionMessages.MetadataArrayCannotBeNull);
            }

            // A single metadata object is wrapped in a one-element array so all updates share one
            // code path.
            UpdateMetadata(stream, new[] {metadata}, null);
        }

        /// <summary>
        /// Save metadata to file.
        /// </summary>
        /// <param name="path">Path to file.</param>
        /// <param name="metadata">Metadata to save.</param>
        public static void UpdateMetadata(string path, Metadata metadata)
        {
            // Null saveToPath again means the source file is overwritten.
            UpdateMetadata(path, metadata, null);
        }

        /// <summary>
        /// Save metadata to file.
        /// </summary>
        /// <param name="path">Path to file.</param>
        /// <param name="metadata">Metadata to save.</param>
        /// <param name="saveToPath">Path where modified file is to be saved.</param>
        internal static void UpdateMetadata(string path, Metadata metadata, string saveToPath)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(ExceptionMessages.FileNotFound, path);
            }
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata", ExceptionMessages.MetadataArrayCannotBeNull);
            }
            using (FileStream stream = File.OpenRead(path))
            {
                UpdateMetadata(stream, new[] {metadata}, saveToPath);
            }
        }

        public static MetadataProperties.MetadataPropertyCollection CompareDoc(string path1, string path2)
        {
            CompareDoc compare = new CompareDoc(path1, path2);
            // Each entry of the comparison result becomes one property, with the dictionary key as
            // its name and the order following the dictionary's enumeration.
            Dictionary<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> result = compare.Compare();
            var list = new List<GalnoRas.Metadata.MetadataProperties.MetadataProperty>();
            foreach (KeyValuePair<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> item in result)
            {
                list.Add(new GalnoRas.Metadata.MetadataProperties.MetadataProperty() {Name = item.Key, Value = item.Value});
            }

            return new GalnoRas.Metadata.MetadataProperties.MetadataPropertyCollection(list.ToArray());
        }

        public static MetadataProperties.MetadataPropertyCollection ComparePdf(string path1, string path2)
        {
            ComparePdf compare = new ComparePdf(path1, path2);
            Dictionary<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> result = compare.Compare();
            var list = new List<GalnoRas.Metadata.MetadataProperties.MetadataProperty>();
            foreach (KeyValuePair<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> item in result)
            {
                list.Add(new GalnoRas.Metadata.MetadataProperties.MetadataProperty() { Name = item.Key, Value = item.Value });
            }

            return new GalnoRas.Metadata.MetadataProperties.MetadataPropertyCollection(list.ToArray());
        }

        public static MetadataProperties.MetadataPropertyCollection ComparePpt(string path1, string path2)
        {
            ComparePpt compare = new ComparePpt(path1, path2);
            Dictionary<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> result = compare.Compare();
            var list = new List<GalnoRas.Metadata.MetadataProperties.MetadataProperty>();
            foreach (KeyValuePair<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> item in result)
            {
                list.Add(new GalnoRas.Metadata.MetadataProperties.MetadataProperty() { Name = item.Key, Value = item.Value });
            }

            return new GalnoRas.Metadata.MetadataProperties.MetadataPropertyCollection(list.ToArray());
        }

        public static MetadataProperties.MetadataPropertyCollection CompareXls(string path1, string path2)
        {
            CompareXls compare = new CompareXls(path1, path2);
            Dictionary<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> result = compare.Compare();
            var list = new List<GalnoRas.Metadata.MetadataProperties.MetadataProperty>();
            foreach (KeyValuePair<string, GalnoRas.Metadata.MetadataProperties.PropertyValue> item in result)
            {
                list.Add(new GalnoRas.Metadata.MetadataProperties.MetadataProperty() { Name = item.Key, Value = item.Value });
            }

            return new GalnoRas.Metadata.MetadataProperties.MetadataPropertyCollection(list.ToArray());
        }

        #region Implementation

        /// <summary>
        /// Shared extraction core; an empty array, never null, stands for "nothing found".
        /// </summary>
        private static Metadata[] ExtractMetadata(Stream stream, MetadataType? metadataType)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                // An unrecognised format yields an empty array, so the public callers can test
                // Length without a null check.
                return new Metadata[0];
            }
            Metadata[] metadata = format.GetMetadata();

            if (!metadataType.HasValue)
            {
                return metadata;
            }
            // When a type is requested, at most one block is returned, so Length is always 0 or 1
            // on this path.
            Metadata singleMetadata = Metadata.GetByType(metadata, metadataType.Value);
            if (singleMetadata == null)
            {
                return new Metadata[0];
            }
            return new[] {singleMetadata};
        }

        private static MetadataProperties.MetadataPropertyCollection ExtractDocumentProperties(Stream stream, MetadataType? metadataType)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                return MetadataProperties.MetadataPropertyCollection.GetEmpty();
            }

            // Only formats implementing IDocumentFormat carry document properties; any other
            // recognised format gets an empty collection.
            IDocumentFormat documentFormat = format as IDocumentFormat;
            if (documentFormat == null)
            {
                return MetadataProperties.MetadataPropertyCollection.GetEmpty();
            }

            return documentFormat.ExtractDocumentProperties();
        }

        private static XmpPacketWrapper ReadXmpPackage(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                // Unlike the property readers, the XMP readers return null rather than an empty
                // value when there is nothing to read.
                return null;
            }

            // XMP is available only from formats that implement IXmp.
            if (format is IXmp)
            {
                IXmp xmp = (IXmp) format;
                return xmp.GetXmpData();
            }

            return null;
        }

        private static XmpProperties ReadXmpProperties(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                return null;
            }

            if (format is IXmp)
            {
                IXmp xmp = (IXmp) format;
                return xmp.GetXmpProperties();
            }

            return null;
        }

        private static void UpdateMetadata(Stream stream, Metadata[] metadataArray, string saveToPath)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (metadataArray == null)
            {
                throw new ArgumentNullException("metadataArray");
            }
            // An unrecognised format returns silently without any write, so callers get no error
            // for unsupported files.
            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                return;
            }
            // The new metadata is applied to the in-memory format before either save target is
            // chosen.
            format.UpdateMetadata(metadataArray);
            if (saveToPath == null)
            {
                // With no explicit target, the result goes back to the stream's own file, if it
                // has one.
                Save(format, stream);
            }
            else
            {
                // An explicit target leaves the source file unchanged.
                format.Save(saveToPath);
            }
        }

        private static void CleanStreamMetadata(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            FormatBase format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                return;
            }
            // Metadata is cleared in memory first; nothing reaches the disk until Save runs.
            format.CleanMetadata();

            Save(format, stream);
        }

        /// <summary>
        /// Writes the format back to the file behind the stream; a stream that is not a FileStream
        /// is left as is and no exception is raised.
        /// </summary>
        private static void Save(FormatBase format, Stream stream)
        {
            try
            {
                FileStream fileStream = stream as FileStream;
                if (fileStream != null)
                {
                    // Saving uses the file name, so the write goes to the path on disk while the
                    // read stream is still open.
                    format.Save(fileStream.Name);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
