/*
 * Converts a JSON value that may be either a string or an object into a T0 wrapper. Reading fills
 * StringValue or ObjectValue, and writing emits whichever one the wrapper reports.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DraneZo.AI;

internal sealed class StringOrObjectConverter<T0, T1> : JsonConverter<T0> where T0: IStringOrObject<T1>, new() where T1: class
{

public override T0 Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
{
JsonTokenType token;
token = reader.TokenType;
string stringValue;
T0 result;
// An object is deserialized as T1 and a string is stored as text. Any other token, such as a
// number or null, falls through to the JsonException.
if (token != JsonTokenType.StartObject)
{
if (token == JsonTokenType.String)
{
stringValue = reader.GetString();
result = new T0();
result.StringValue = stringValue;
return result;
} // if
} // if
else
{
T1 objectValue = JsonSerializer.Deserialize<T1>(ref reader, options);
result = new T0();
result.ObjectValue = objectValue;
return result;
} // if-else
throw new JsonException(TextFormatter5.FormatTokenType(reader.TokenType, typeof(T0)));
} // Read

public override void Write(Utf8JsonWriter writer, T0 value, JsonSerializerOptions options)
{
if (value.IsStringValue)
{
writer.WriteStringValue(value.StringValue);
return;
} // if
if (value.IsObjectValue)
{
JsonSerializer.Serialize<T1>(writer, value.ObjectValue, options);
return;
} // if
// A wrapper holding neither form cannot be written and throws.
throw new JsonException(TextFormatter5.FormatTypeName(typeof(T0)));
} // Write
} // StringOrObjectConverter
