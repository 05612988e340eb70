/*
 * Declares an empty installer configuration contract and a client directive that carries arbitrary
 * JSON untouched: the converter writes the stored text back as a JSON token and reads any token
 * into a string, so directives of unknown shape survive inside a PassThruResponse.
 */
using System;
using System.Collections.Generic;

using MFiles.VAF.AdminConfigurations;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain;

using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace MFiles.ComplianceKit.Installer
{
    [DataContract]
    public class Configuration
    {
        public Configuration()
        {
        }
    }

    [JsonConverter(typeof(PassThruDirectiveConverter))]
    public class PassThruDirective : IClientDirective
    {
        public ClientDirectiveType Type => ClientDirectiveType.Void;

        public string RawJson { get; set; }
    }

    public class PassThruDirectiveConverter : JsonConverter
    {
        public override bool CanRead => true;
        public override bool CanWrite => true;

        public override bool CanConvert(Type objectType)
        {
            return typeof(PassThruDirective) == objectType;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var member = value as PassThruDirective;
            // A missing directive or blank RawJson becomes JSON null; otherwise the text is parsed
            // first, so invalid RawJson throws here instead of emitting broken output.
            if (String.IsNullOrWhiteSpace(member?.RawJson))
            {
                writer.WriteNull();
                return;
            }
            Newtonsoft.Json.Linq.JToken.Parse(member.RawJson).WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Any non-null token, object or scalar, is loaded whole and kept as its indented
            // string form.
            return new PassThruDirective()
            {
                RawJson = Newtonsoft.Json.Linq.JToken.Load(reader).ToString()
            };
        }
    }

    public class PassThruResponse
    {
        public List<PassThruDirective> Directives { get; set; }
    }

}
