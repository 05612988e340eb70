/*
 * ICache that keeps each value as a file named after its key inside a directory the constructor
 * creates if needed. Set writes a MemoryStream's bytes, replacing any earlier file. TryGetValue
 * reads the whole file back into a new MemoryStream. GetKeys always returns an empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace GalnoRas.Conversion.Caching
{
    [DebuggerNonUserCode]
    public sealed class FileCache : ICache
    {
        private readonly string cachePath;

        public FileCache(string cachePath)
        {
            this.cachePath = cachePath;
            if (!Directory.Exists(this.cachePath))
            {
                Directory.CreateDirectory(this.cachePath);
            }
        }


        public void Set(string key, object value)
        {
            // A null value writes nothing, so an earlier file for the same key stays in place.
            if (value == null)
            {
                return;
            }

            // FileMode.Create truncates an existing file, so the last Set for a key wins.
            using (var fs = new FileStream(FileName(key), FileMode.Create))
            {
                // Values must be MemoryStream, since any other type throws InvalidCastException.
                // ToArray copies the whole content regardless of the stream's Position.
                var bytes = ((MemoryStream)value).ToArray();
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        public bool TryGetValue(string key, out object value)
        {
            string fileName = FileName(key);
            if (File.Exists(fileName))
            {
                // Each hit returns a separate stream positioned at zero, so callers never share a
                // cursor.
                value = new MemoryStream(File.ReadAllBytes(fileName));
                return true;
            }
            value = null;
            return false;
        }

        public IEnumerable<string> GetKeys(string filter)
        {
            // File cache currently does not support listing of keys
            return new string[0];
        }

        private string FileName(string key)
        {
            // For example, key "abc" maps to cachePath/abc.cache.
            return Path.Combine(cachePath, $"{key}.cache");
        }
    }
}
