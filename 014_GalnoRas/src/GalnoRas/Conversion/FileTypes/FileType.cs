using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// File type contract.
    /// </summary>
    [Serializable]
    public partial class FileType : Enumeration
    {
        /// <summary>
        /// The Unknown type
        /// </summary>
        public static readonly FileType Unknown = new FileType(string.Empty, string.Empty, "unknown");

        /// <summary>
        /// Cache of every public static file type in the namespace, keyed by lower-case field name;
        /// filled on first use and without locking.
        /// </summary>
        static IDictionary<string, FileType> _allTypes;

        /// <summary>
        /// Lazy so the reflection scan runs only once, after all static fields have been set.
        /// </summary>
        private static IDictionary<string, FileType> AllTypes()
        {
            if (_allTypes == null) _allTypes = GetFileTypes();
            return _allTypes;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileType"/> class.
        /// </summary>
        public FileType()
        {
        }

        /// <summary>
        /// File type constructor.
        /// </summary>
        /// <param name="extension">
        /// The Extension.
        /// </param>
        /// <param name="family">
        /// The Family.
        /// </param>
        /// <param name="fileFormat">
        /// The FileFormat.
        /// </param>
        protected FileType(string extension, string family, string fileFormat) : base(extension, fileFormat)
        {
            Family = family;
        }

        /// <summary>
        /// Gets the FileFormat (a.k.a Name).
        /// </summary>
        public string FileFormat => Name;

        /// <summary>
        /// Gets the file extension (a.k.a Key).
        /// </summary>
        public string Extension => Key;

        /// <summary>
        /// Family.
        /// </summary>
        public string Family { get; }

        /// <summary>
        /// FileFormat with file extension.
        /// </summary>
        public string Description => FileFormat + " (" + Extension + ")";

        /// <summary>
        /// Gets FileType instance by its filename.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>FileType instance.</returns>
        public static FileType FromFilename(string fileName)
        {
            // Path.GetExtension returns the dot as well, e.g. "report.PDF" gives ".PDF", which
            // becomes "pdf" below.
            string ext = Path.GetExtension(fileName);
            // A name with no extension, or a null name, maps to Unknown rather than throwing.
            if (string.IsNullOrEmpty(ext)) return Unknown;

            ext = ext.Substring(1).ToLowerInvariant();
            return FromExtension(ext);
        }

        /// <summary>
        /// Gets FileType instance by its extension.
        /// </summary>
        /// <param name="fileExtension">
        /// File Extension.
        /// </param>
        /// <returns>
        /// File Type impl.
        /// </returns>
        public static FileType FromExtension(string fileExtension)
        {
            // A null extension throws here; matching is case-insensitive because both key forms
            // are lower case.
            string ext = fileExtension.ToLowerInvariant();
            if (ext.StartsWith(".")) ext = ext.Substring(1);

            // First tries the field name, e.g. "sevenz", and only then the extension text.
            if (AllTypes().ContainsKey(ext))
            {
                return AllTypes()[ext];
            }
            else
            {
                // Falls back to a linear scan so extensions that differ from the field name still
                // resolve, e.g. "7z" finds SevenZ and "pfb" finds Type1.
                foreach (FileType type in AllTypes().Values)
                {
                    if (type.Extension == ext)
                        return type;
                }

                return Unknown;
            }
        }

        /// <summary>
        /// Tries to figure out what file type is the stream.
        /// </summary>
        /// <param name="stream">Any readable stream.</param>
        /// <returns>Figured file type or Unknown.</returns>
        public static FileType FromStream(Stream stream)
        {
            try
            {
                // Null or a seekable empty stream gives Unknown without calling detection; a
                // non-seekable stream is passed on.
                if (stream == null || stream.CanSeek && stream.Length == 0) return FileType.Unknown;

                // Any exception from detection is swallowed and reported as Unknown.
                return FileTypeDetector.DetectFileType(stream);
            }
            catch
            {
                return FileType.Unknown;
            }
        }

        /// <summary>
        /// Gets all file types within this library.
        /// </summary>
        /// <typeparam name="T">FileType</typeparam>
        public static IEnumerable<FileType> GetAll<T>() where T : FileType
        {
            // DeclaredOnly keeps inherited fields out, so GetAll<AudioFileType>() does not return
            // FileType.Unknown.
            foreach (System.Reflection.FieldInfo prop in typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // The as-cast skips public static fields of other types, such as the Excluded
                // arrays.
                T typeObj = prop.GetValue(null) as T;
                if (typeObj != null)
                    yield return typeObj;
            }
        }

        /// <summary>
        /// Gets all file types within this library except excluded one after.
        /// </summary>
        /// <param name="excluded">Types to exclude.</param>
        /// <typeparam name="T">FileType</typeparam>
        internal static IEnumerable<FileType> GetFromArray<T>(FileType[] excluded) where T : FileType
        {
            foreach (var type in FileType.GetAll<T>())
            {
                // Uses Equals, so a match is by extension key and class name rather than by
                // reference.
                if (Array.IndexOf(excluded, type) == -1)
                    yield return type;
            }
        }

        /// <summary>
        /// Gets all file types within this library except excluded one after.
        /// </summary>
        /// <param name="excluded">Types to exclude.</param>
        /// <typeparam name="T">FileType</typeparam>
        internal static IEnumerable<FileType> GetFromArrays<T>(FileType[][] excluded) where T : FileType
        {
            // Flattens the arrays into one, e.g. lengths 3 and 0 give a 3-item array, then filters
            // once.
            FileType[] exc = CollectArray(excluded);
            return GetFromArray<T>(exc);
        }

        /// <summary>
        /// Two passes: sum the lengths first so the result is allocated exactly once. A null inner
        /// array throws.
        /// </summary>
        static FileType[] CollectArray(FileType[][] first)
        {
            int count = 0;
            foreach (FileType[] arr in first)
                count += arr.Length;

            FileType[] result = new FileType[count];
            int ind = 0;
            foreach (FileType[] arr in first)
            {
                arr.CopyTo(result, ind);
                ind += arr.Length;
            }
            return result;
        }

        /// <summary>
        /// To string.
        /// </summary>
        /// <returns>FileType To String.</returns>
        public override string ToString()
        {
            // Unknown has an empty extension, so it prints as an empty string.
            return Extension ?? string.Empty;
        }

        /// <summary>
        /// Support implicit converions of type to string.
        /// </summary>
        /// <param name="type">File type instance.</param>
        /// <returns>File type to string implicit conversion.</returns>
        public static implicit operator string(FileType type)
        {
            // A null type throws here.
            return type.Extension;
        }

        /// <summary>
        /// Base types with no override get empty load options.
        /// </summary>
        internal virtual LoadOptions CreateLoadOptions()
        {
            return new EmptyLoadOptions();
        }

        internal virtual ConvertOptions CreateConvertOptions()
        {
            return new NoConvertOptions();
        }

        static IDictionary<string, FileType> GetFileTypes()
        {
            var dic = new Dictionary<string, FileType>();

            var baseType = typeof(FileType);

            foreach (var type in FormatTypeRegistry.GetFileTypes())
            {
                // Only types in this namespace are scanned, so file types declared elsewhere are
                // not found by FromExtension.
                if (type.Namespace != baseType.Namespace)
                    continue;

                foreach (var fieldInfo in type.GetFields(BindingFlags.Static | BindingFlags.Public))
                {
                    // Accepts fields typed as FileType or a direct subclass, which excludes the
                    // FileType[] exclusion arrays.
                    if (fieldInfo.FieldType.BaseType == typeof(FileType) || fieldInfo.FieldType == typeof(FileType))
                    {
                        // Obsolete fields are skipped so they are not found by name.
                        // Dictionary.Add throws if two fields share a lower-cased name.
                        if (!IsObsolete(fieldInfo))
                            dic.Add(fieldInfo.Name.ToLower(), (FileType)fieldInfo.GetValue(null));
                    }
                }
            }

            return dic;
        }

        static bool IsObsolete(FieldInfo info)
        {
            return Attribute.IsDefined(info, typeof(ObsoleteAttribute));
        }

        public override bool Equals(Enumeration other)
        {
            // Any non-FileType, or null, is unequal.
            if (other == null || !(other is FileType)) return false;

            string fieldClassName = GetType().Name;
            string otherClassName = other.GetType().Name;
            
            // Class names are compared as well as keys, so one extension in two families stays two
            // distinct types.
            return Key.Equals(((FileType)other).Key) && fieldClassName.Equals(otherClassName);
        }
    }
}
