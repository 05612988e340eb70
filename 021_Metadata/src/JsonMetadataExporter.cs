/*
 * Serializes the held metadata properties to indented JSON, either into a caller-supplied stream
 * or into a file at a given path. Both routes build the same contract resolver, which drops the
 * ValueType, RawValue and TypeName members of each MetadataProperty, and both ignore reference
 * loops, so the two outputs have the same content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Export;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

internal sealed class JsonMetadataExporter : MetadataHolder
{
    #region Constructors

    private readonly JsonExportOptions exportOptions;

    internal JsonMetadataExporter(IEnumerable<MetadataProperty> metadataPropertie, JsonExportOptions dataOptions)
        : base(metadataPropertie)
    {
        exportOptions = dataOptions;
    }

    #endregion

    #region Overrides

    internal override void LoadFrom(Stream stream)
    {
        var resolver = new PropertyIgnoreRenameResolver();
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "ValueType" });
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "RawValue" });
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "TypeName" });
        var serializerSettings = new JsonSerializerSettings();
        serializerSettings.ContractResolver = resolver;
        // With loops ignored, the serializer skips a reference back to an object it is already
        // writing instead of throwing.
        serializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
        string json = JsonConvert.SerializeObject(Properties(), Formatting.Indented, serializerSettings);

        //write string to stream
        var writer = new StreamWriter(stream);
        writer.Write(json);
        // Closing the writer also closes the caller's stream, so the stream cannot be used after
        // this call.
        writer.Close();
    }

    internal override void LoadFromPath(string path)
    {
        var resolver = new PropertyIgnoreRenameResolver();
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "ValueType" });
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "RawValue" });
        resolver.IgnoreProperties(typeof(MetadataProperty), new string[] { "TypeName" });
        var serializerSettings = new JsonSerializerSettings();
        serializerSettings.ContractResolver = resolver;
        serializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
        string json = JsonConvert.SerializeObject(Properties(), Formatting.Indented, serializerSettings);

        // WriteAllText creates the file or overwrites an existing one.
        File.WriteAllText(path, json);
    }

    #endregion
}
