using System;
using System.Text;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Class to simplify deserialization of polymorphic json elements.
/// </summary>
internal sealed class JsonFormHelper
{
    /// <summary>
    /// The method for deserializing refreshable objects
    /// </summary>
    /// <typeparam name="T">The type of deserialized element wnd the type of the list that will be returned.</typeparam>
    /// <param name="value">Json object to deserialize.</param>
    /// <returns>The list of deserialized objects.</returns>
    private static List<T> DeserializeList<T>(string value) 
    {
        // Parses once to inspect the root kind, so both a JSON array and a single JSON object
        // yield a list.
        using (JsonDocument document = JsonDocument.Parse(value)) {
            JsonElement root = document.RootElement;
            switch (root.ValueKind)
            {
                case JsonValueKind.Array:
                    return JsonSerializer.Deserialize<List<T>>(document);
                case JsonValueKind.Object:
                    // A lone object is deserialized from the raw text and wrapped as a one-item
                    // list, so callers always get a list.
                    T item = JsonSerializer.Deserialize<T>(value);
                    List<T> results = new List<T>();
                    results.Add(item);
                    return results;
                default:                        
                    // Any other root kind, such as a string, number or null, is rejected here.
                    throw new DraneZo.InvalidValueFormatException("Received object is not a JSON object");
            }
        }
    }

    /// <summary>
    /// Read string from Stream object.
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private static string ReadStreamAsString(System.IO.Stream stream)
    {
        // The buffer is sized from Length, so the stream must support seeking; the bytes are
        // decoded as UTF-8.
        var bytes = new byte[stream.Length - stream.Position];
        int total = 0;
        while (total < bytes.Length)
        {
            int read = stream.Read(bytes, total, bytes.Length - total);
            if (read == 0)
                break;
            total += read;
        }
        return System.Text.Encoding.UTF8.GetString(bytes, 0, total);
    }

    /// <summary>
    /// Depth-first search by dotted full name: a child's full name is "parent.child", so "a.b"
    /// matches field "b" under group "a". The first match wins; returns null when nothing matches.
    /// </summary>
    private static FormField FindField(
        IEnumerable<FormField> fields, 
        string partialName,
        string parentName)
    {
        foreach (var field in fields) {
            string fieldFullName = 
                string.IsNullOrEmpty(parentName) ?
                    field.Name :
                    string.Format("{0}.{1}", parentName, field.Name);

            // The comparison is ordinal and case-sensitive.
            if (fieldFullName.Equals(partialName))
                return field;
            else if (field.Fields != null) {
                var fieldInSubGroups = FindField(
                    field.Fields,
                    partialName,
                    fieldFullName);

                // A miss in a subgroup falls through to the next sibling instead of ending the
                // search.
                if (fieldInSubGroups != null)
                    return fieldInSubGroups;
            }
        }

        return null;
    }
}
