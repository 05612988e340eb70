/*
 * Serializes a Datasource and its tree of fields into BSON with Newtonsoft's BsonWriter. Write
 * emits the top-level properties and hands the Fields array to WriteFields, which writes each
 * field object through the single-field overload. That overload recurses through
 * WriteNestedFields, so fields nest to any depth. Dispose closes the writer, and also the file
 * stream when the file-path constructor created it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Xml.Serialization;
using System.IO;
using Newtonsoft.Json;
using Galnoras.Assembly.Data;
using Newtonsoft.Json.Bson;

namespace Galnoras.Assembly.Helpers
{
    public class DatasourceWriter : IDisposable
    {
        #region ctors

        /// <summary>
        /// Wraps a stream the caller supplies; _stream stays null here, so Dispose closes only the
        /// writer and skips the _stream branch.
        /// </summary>
        public DatasourceWriter(System.IO.Stream stream)
        {
            _writer = new Newtonsoft.Json.Bson.BsonWriter(stream);
        }

        /// <summary>
        /// File.Create creates or overwrites the file at filePath; this instance holds that stream
        /// and closes it in Dispose.
        /// </summary>
        public DatasourceWriter(string filePath)
        {
            _stream = File.Create(filePath);
            _writer = new Newtonsoft.Json.Bson.BsonWriter(_stream);
        }

        /// <summary>
        /// Dispose(false) returns at once, so the finalizer closes neither the writer nor the
        /// stream.
        /// </summary>
        ~DatasourceWriter()
        {
            Dispose(false);
        }


        #endregion ctors

        /// <summary>
        /// Emits one BSON document: five scalar properties in fixed order, then the Fields array,
        /// then the end of the object. Call it before Dispose, which sets _writer to null.
        /// </summary>
        public void Write(Datasource datasource)
        {
            _writer.WriteStartObject();


            _writer.WritePropertyName("Id");
            _writer.WriteValue(datasource.Id);

            _writer.WritePropertyName("CreatedOnJS");
            _writer.WriteValue(datasource.CreatedOnJS);

            _writer.WritePropertyName("ModifiedOnJS");
            _writer.WriteValue(datasource.ModifiedOnJS);

            _writer.WritePropertyName("Description");
            _writer.WriteValue(datasource.Description);

            _writer.WritePropertyName("QuestionnaireId");
            _writer.WriteValue(datasource.QuestionnaireId);

            WriteFields(datasource.Fields);

            _writer.WriteEndObject();
        }

        /// <summary>
        /// fields must be non-null; an empty array still writes an empty "Fields" array.
        /// </summary>
        private void WriteFields(DatasourceField[] fields)
        {
            _writer.WritePropertyName("Fields");
            _writer.WriteStartArray();
            foreach (DatasourceField field in fields)
            {
                WriteFields(field);
            }
            _writer.WriteEndArray();
        }

        /// <summary>
        /// Unlike Values, the NestedFields property is left out entirely when the array is null or
        /// empty.
        /// </summary>
        private void WriteNestedFields(DatasourceField[] nestedFields)
        {
            if (nestedFields != null && nestedFields.Any())
            {
                _writer.WritePropertyName("NestedFields");
                _writer.WriteStartArray();
                foreach (DatasourceField nestedField in nestedFields)
                {
                    WriteFields(nestedField);
                }
                _writer.WriteEndArray();
            }
        }

        /// <summary>
        /// Writes one field object; Dimension appears as a Width/Height sub-object only when the
        /// nullable has a value, and is otherwise omitted.
        /// </summary>
        private void WriteFields(DatasourceField field)
        {
            _writer.WriteStartObject();

            _writer.WritePropertyName("Name");
            _writer.WriteValue(field.Name);

            _writer.WritePropertyName("Type");
            _writer.WriteValue(field.Type);

            _writer.WritePropertyName("ContentType");
            _writer.WriteValue(field.ContentType);

            _writer.WritePropertyName("RegionName");
            _writer.WriteValue(field.RegionName);

            if (field.Dimension != null)
            {
                _writer.WritePropertyName("Dimension");
                _writer.WriteStartObject();
                _writer.WritePropertyName("Width");
                _writer.WriteValue(field.Dimension.Value.Width);
                _writer.WritePropertyName("Height");
                _writer.WriteValue(field.Dimension.Value.Height);
                _writer.WriteEndObject();
            }

            // Values is always written, as an empty array when field.Values is null.
            _writer.WritePropertyName("Values");
            _writer.WriteStartArray();

            if (field.Values != null)
            {
                foreach (string value in field.Values)
                {
                    // Each value is converted according to the field's Type; a Type that matches
                    // no case writes nothing, so the BSON array can be shorter than field.Values.
                    switch (field.Type)
                    {
                        case DatasourceFieldType.Text:
                            _writer.WriteValue(value);
                            break;

                        case DatasourceFieldType.Binary:
                            if (value != null)
                            {
                                _writer.WriteValue(value);
                            }
                            else
                            {
                                _writer.WriteValue(value);
                            }

                            break;

                        case DatasourceFieldType.Boolean:
                            // For example, null or "" gives false and "True" gives true; any other
                            // text makes bool.Parse throw a FormatException.
                            bool boolValue = !(String.IsNullOrEmpty(value)) && bool.Parse(value);
                            _writer.WriteValue(boolValue);
                            break;

                        case DatasourceFieldType.Integer:
                            // For example, "" gives 0 and "42" gives 42; non-numeric text throws a
                            // FormatException, and "3000000000" throws an OverflowException.
                            int intValue = string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
                            _writer.WriteValue(intValue);
                            break;
                    }
                }
            }
            _writer.WriteEndArray();
            WriteNestedFields(field.NestedFields);
            _writer.WriteEndObject();
        }
        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _isDisposed is set only on the disposing path, so a repeated Dispose does nothing. The
        /// writer is closed before the stream so that its buffered output reaches the stream first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed || !disposing)
            {
                return;
            }

            _isDisposed = true;

            if (_writer != null)
            {
                _writer.Close();
                _writer = null;
            }

            if (_stream != null)
            {
                _stream.Close();
                _stream = null;
            }

        }

        #endregion

        #region private Fields

        private bool _isDisposed;
        private Stream _stream;
        private BsonWriter _writer;

        #endregion
    }
}
