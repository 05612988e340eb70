using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// As described in <a href="http://www.w3.org/TR/2004/REC-xmlschema-2-20041028/#dateTime">W3C: XML Schema Part 2: Datatypes Second edition - dateTime</a> with the exception that years exceeding four digits are permitted if agreed upon by the parties to the communication. 
    /// </summary>
    public sealed partial class XmpDate : XmpValueBase
    {
        private sealed partial class DateParser
        {
            private DateTime _date;

            private string _format;

            public DateParser(string value)
            {
                // Both null and empty input are reported as ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Formats are tried in list order and the first match wins, so Format records the
                // earliest pattern that parses. Colon-separated dates can match only the last two
                // patterns.
                foreach (var format in DateFormats)
                {
                    // The invariant culture is used so the parse is the same on every machine.
                    if (!DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                    {
                        continue;
                    }

                    Format = format;
                    Date = result;
                    break;
                }

                // If no pattern matched, Format is still null and the input is rejected.
                if (Format == null)
                {
                    throw new ArgumentException(nameof(value));
                }
            }

            private static readonly List<string> DateFormats = new List<string>
            {
                "yyyy-MM-ddTHH:mm:sszzz",
                "yyyy-MM-ddTHH:mm:ssZ",
                "yyyy-MM-ddTHH:mm:ss",
                "yyyy:MM:dd HH:mm:ssZ",
                "yyyy:MM:dd HH:mm:ss",
            };
        }

        /// <summary>
        /// Provides a default format for using with date conversions. 
        /// </summary>        
        public const string Iso8601Format = "yyyy-MM-ddTHH:mm:ss";

        private readonly string _format;

        internal XmpDate(DateTime value, string format) : base(value)
        {
            // A null format falls back to Iso8601Format.
            _format = format ?? Iso8601Format;
        }

        /// <summary>
        /// Gets date value.  
        /// </summary>
        public DateTime Value
        {
            // DateTime.MinValue is supplied as the fallback for ToStruct.
            get { return ToStruct(DateTime.MinValue); }
        }

        /// <summary>
        /// Gets format that is used to serialize date. 
        /// </summary>
        public string Format
        {
            get { return _format; }
        }

        ///<exclude />
        public override string GetXmpRepresentation()
        {
            // The invariant culture keeps the output the same on every machine. Iso8601Format has
            // no offset, so with the default format no time zone is written.
            return (Format == null) ? Value.ToString(CultureInfo.InvariantCulture) : Value.ToString(Format, CultureInfo.InvariantCulture);
        }
    }
}
