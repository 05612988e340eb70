using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides functionality for generating comparison results in JSON format.
    /// Implements both string-based output generation and file-based output generation based on a list of diff operations.
    /// </summary>
    public class JsonDiffOutputGenerator: IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// One options instance is reused so its metadata cache serves every call. It becomes
        /// read-only after the first serialization, so converters can only be added in the
        /// constructor.
        /// </summary>
        private readonly JsonSerializerOptions defaultJsonSerializerOptions;
        
        /// <summary>
        /// Initializes a new instance of <see cref="JsonDiffOutputGenerator"/> class.
        /// </summary>
        public JsonDiffOutputGenerator()
        {
            defaultJsonSerializerOptions =new JsonSerializerOptions{WriteIndented = true};
            // Enums such as Operation are written as their names, for example "Delete", instead of
            // numbers.
            defaultJsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());
        }

        /// <summary>
        /// Exports a set of differences between PDF documents as JSON.
        /// </summary>
        /// <param name="diffrences"> A list of differences to be serialized into JSON.</param>
        /// <returns> A JSON-formatted string representing the differences.</returns>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            // A null list serializes to the text null, and an empty list to [].
            return JsonSerializer.Serialize(diffrences, defaultJsonSerializerOptions);
        }

        
        /// <summary>
        /// Exports a grouped set of differences between PDF documents as JSON.
        /// </summary>
        /// <param name="diffrences"> A list of lists of differences to be serialized into JSON.</param>
        /// <returns> A JSON-formatted string representing the differences.</returns>
        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            // Produces a nested array with one inner array per group, in group order.
            return JsonSerializer.Serialize(diffrences, defaultJsonSerializerOptions);
        }
        
        /// <summary>
        /// Exports a set of differences to a JSON file.
        /// </summary>
        /// <param name="diffrences">
        /// The collection of diff operations to be serialized as JSON.
        /// </param>
        /// <param name="targetFilePath">
        /// The full path of the file where the JSON result will be written.
        /// </param>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            string generatedOutput = GenerateOutput(diffrences);
            // Creates the file, or overwrites it if it already exists.
            File.WriteAllText(targetFilePath, generatedOutput);
        }
        
        /// <summary>
        /// Exports a grouped set of differences to a JSON file.
        /// </summary>
        /// <param name="diffrences">
        /// The collection of diff operations to be serialized as JSON.
        /// </param>
        /// <param name="targetFilePath">
        /// The full path of the file where the JSON result will be written.
        /// </param>
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            string generatedOutput = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, generatedOutput);
        }
    }
}
