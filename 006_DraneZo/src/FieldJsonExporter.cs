/*
 * Serializes form field data as UTF-8 JSON onto a stream the caller supplies, using
 * System.Text.Json. Each entry point first throws ArgumentNullException for a null stream or
 * source. It then gets serializable objects from FormFieldTransfer and serializes them with
 * null-valued properties left out. Finally it hands the text to WriteToStream. The two
 * options-based methods also return the per-field results that FormFieldTransfer reports through
 * an out parameter.
 */
using DraneZo;
using System;

#nullable disable
internal sealed class FieldJsonExporter
{
  /// <summary>
  /// Writes every field of the document as one JSON array. The bool controls indentation.
  /// </summary>
  internal static void ExportDocumentFieldsToJson(System.IO.Stream output, Document document, bool writeIndented)
  {
    if (output == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205986));
    if (document == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581206007));
    string s = System.Text.Json.JsonSerializer.Serialize<System.Collections.Generic.List<FormField>>(FormFieldTransfer.ReadFieldData(document), new System.Text.Json.JsonSerializerOptions()
    {
      WriteIndented = writeIndented,
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    });
    FieldJsonExporter.WriteToStream(output, s);
  }

  /// <summary>
  /// Writes a single field as one JSON object rather than an array.
  /// </summary>
  internal static void ExportFieldToJson(
    System.IO.Stream output,
    DraneZo.Forms.Field field,
    bool writeIndented)
  {
    if (output == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205896));
    if (field == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205917));
    string s = System.Text.Json.JsonSerializer.Serialize<FormField>(FormFieldTransfer.GetFieldData(field), new System.Text.Json.JsonSerializerOptions()
    {
      WriteIndented = writeIndented,
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    });
    FieldJsonExporter.WriteToStream(output, s);
  }

  /// <summary>
  /// Writes at the stream's current position and then rewinds to offset 0. A reader starting there
  /// therefore also sees any bytes that were already in the stream. The stream must support writing
  /// and seeking, or Write or Seek throws NotSupportedException.
  /// </summary>
  private static void WriteToStream(System.IO.Stream output, string data)
  {
    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
    output.Write(bytes, 0, bytes.Length);
    output.Seek(0L, System.IO.SeekOrigin.Begin);
  }

  /// <summary>
  /// Indentation comes from options.WriteIndented. The same options are passed to
  /// FormFieldTransfer.ExportFields.
  /// </summary>
  internal static System.Collections.Generic.IEnumerable<FieldSerializationResult> ExportDocumentFields(
    System.IO.Stream output,
    Document document,
    ExportFieldsToJsonOptions options)
  {
    if (output == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205910));
    if (document == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205931));
    System.Collections.Generic.IEnumerable<FieldSerializationResult> serializationResults;
    string s = System.Text.Json.JsonSerializer.Serialize<System.Collections.Generic.IEnumerable<SerializedField>>(FormFieldTransfer.ExportFields(document, options, out serializationResults), new System.Text.Json.JsonSerializerOptions()
    {
      WriteIndented = options.WriteIndented,
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    });
    FieldJsonExporter.WriteToStream(output, s);
    // Returns the per-field results from ExportFields only after the JSON has been written.
    return serializationResults;
  }

  /// <summary>
  /// Works like ExportDocumentFields but for the field behind one widget annotation, and writes one
  /// JSON object.
  /// </summary>
  internal static System.Collections.Generic.IEnumerable<FieldSerializationResult> ExportWidgetFields(
    System.IO.Stream output,
    DraneZo.Annotations.WidgetAnnotation widget,
    ExportFieldsToJsonOptions options)
  {
    if (output == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205948));
    if (widget == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581205937));
    System.Collections.Generic.IEnumerable<FieldSerializationResult> serializationResults;
    string s = System.Text.Json.JsonSerializer.Serialize<SerializedField>(FormFieldTransfer.ExportField(widget, options, out serializationResults), new System.Text.Json.JsonSerializerOptions()
    {
      WriteIndented = options.WriteIndented,
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    });
    FieldJsonExporter.WriteToStream(output, s);
    return serializationResults;
  }
}
