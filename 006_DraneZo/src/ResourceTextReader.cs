/*
 * Reads named resources as UTF-8 text from an IExportSource and caches each text by name for as
 * long as this reader lives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ResourceTextReader {
    private readonly Dictionary<string, string> cache = new Dictionary<string, string>();

    public ResourceTextReader() {
    }

    public String ReadText(string name, IExportSource source) {
        if (string.IsNullOrEmpty(name)) {
            return null;
        }

        // The cache is keyed by name alone, so a later call that passes a different source still
        // gets the text read from the first one.
        if (this.cache.ContainsKey(name)) {
            return this.cache[name];
        }

        using (Stream resourceStream = source.OpenStream(name)) {
            // A missing resource is not cached, so every later call for that name asks the source
            // again.
            if (resourceStream == null) {
                return null;
            }

            using (var reader = new StreamReader(resourceStream, Encoding.UTF8)) {
                var content = reader.ReadToEnd();
                this.cache.Add(name, content);
                return content;
            }
        }
    }
}
