/*
 * Writes headers and properties, both as untyped dictionaries, for a stream context.
 */
using System.Collections;

interface IHeaderWriter {
    void WriteHeader(StreamContext context, IDictionary headers, IDictionary properties);
}
