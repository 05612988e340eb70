using GalnoRas.Metadata.Xmp.Types;
using GalnoRas.Metadata.Xmp.Types.Derived;
using System;
using System.Text;

namespace GalnoRas.Metadata.Xmp.Schemas.XmpDM
{
    /// <summary>
    /// The class represents audio channel type.
    /// </summary>
    public sealed class AudioChannelType
    {
        /// <summary>
        /// String representation of <see cref="AudioChannelType"/>.
        /// </summary>
        private readonly String type;

        /// <summary>
        /// Hidden constructor.
        /// </summary>
        /// <param name="type">String representation of AudioChannelType.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument is null or empty.</exception>
        private AudioChannelType(String type)
        {
            // The constructor is private, so the static properties below are the only source of
            // instances. The stored text is therefore never null or empty.
            if (String.IsNullOrEmpty(type))
                throw new ArgumentNullException("type");

            this.type = type;
        }

        /// <summary>
        /// Returns string representation of current <see cref="AudioChannelType"/> object.
        /// </summary>
        /// <returns>String representation of current <see cref="AudioChannelType"/> object.</returns>
        public override string ToString()
        {
            // This returns the exact stored text, for example "5.1" for Audio5_1.
            return this.type;
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType Mono
        {
            // Each read builds a new instance. This class keeps reference equality, so two reads
            // of Mono are not equal; compare their ToString results instead.
            get { return new AudioChannelType("Mono"); }
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType Stereo
        {
            get { return new AudioChannelType("Stereo"); }
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType Audio5_1
        {
            get { return new AudioChannelType("5.1"); }
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType Audio7_1
        {
            get { return new AudioChannelType("7.1"); }
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType Audio16Channel
        {
            get { return new AudioChannelType("16 Channel"); }
        }

        /// <summary>
        /// Gets the list of possible AudioChannelType values for further usage.
        /// </summary>
        public static AudioChannelType OtherChannel
        {
            get { return new AudioChannelType("Other"); }
        }
    }

    /// <summary>
    /// The class represents audio sample type.
    /// </summary>
    public sealed class AudioSampleType
    {
        /// <summary>
        /// String representation of <see cref="AudioSampleType"/>.
        /// </summary>
        private readonly String type;

        /// <summary>
        /// Hidden contructor.
        /// </summary>
        /// <param name="type">String representation of AudioSampleType.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument is null or empty.</exception>
        private AudioSampleType(String type)
        {
            // The constructor is private, so instances come only from the static properties below.
            // The stored text is never null or empty.
            if (String.IsNullOrEmpty(type))
                throw new ArgumentNullException("type");

            this.type = type;
        }

        /// <summary>
        /// Returns string representation of current <see cref="AudioSampleType"/> object.
        /// </summary>
        /// <returns>String representation of current <see cref="AudioSampleType"/> object.</returns>
        public override string ToString()
        {
            return this.type;
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Sample8Int
        {
            // Each read builds a new instance with reference equality, so compare values through
            // ToString.
            get { return new AudioSampleType("8Int"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Sample16Int
        {
            get { return new AudioSampleType("16Int"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Sample24Int
        {
            get { return new AudioSampleType("24Int"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Sample32Int
        {
            get { return new AudioSampleType("32Int"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Sample32Float
        {
            get { return new AudioSampleType("32Float"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Compressed
        {
            get { return new AudioSampleType("Compressed"); }
        }

        /// <summary>
        /// Gets the list of possible AudioSampleType values for further usage.
        /// </summary>
        public static AudioSampleType Packed
        {
            get { return new AudioSampleType("Packed"); }
        }
    }

    /// <summary>
    /// The class represents a time value. Each time unit is unambiguous.
    /// </summary>
    public sealed class Time : XmpTypeBase
    {
        /// <summary>
        /// Scale of measurement of time
        /// </summary>
        private Rational scale;

        /// <summary>
        /// Value of measurement of time
        /// </summary>
        private Int32 value;

        /// <summary>
        /// Intializes a new instance of the <see cref="Time"/> with its properties.
        /// </summary>
        /// <param name="scale">Scale of measurement of time</param>
        /// <param name="value">Value of measurement of time</param>
        public Time(Rational scale, Int32 value)
        {
            // Neither value is checked, so any Rational and any Int32, including zero or a
            // negative number, is accepted.
            this.Scale = scale;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets scale of measurement of time
        /// </summary>
        public Rational Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }

        /// <summary>
        /// Gets or sets value of measurement of time
        /// </summary>
        public Int32 Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets the XMP representation of the object.
        /// </summary>
        /// <returns>XMP representation of the object.</returns>
        public override string GetXmpRepresentation()
        {
            Int32 tmpValue;
            StringBuilder builder = new StringBuilder();

            // Scale must be non-null, because its representation is requested directly. Each
            // element is followed by a newline character.
            builder.AppendFormat("<{0}>{1}</{0}>{2}", "xmpDM:scale", Scale.GetXmpRepresentation(), '\n');
            builder.AppendFormat("<{0}>{1}</{0}>{2}", "xmpDM:value", ((tmpValue = this.Value).ToString()), '\n');

            return builder.ToString();
        }
    }

    /// <summary>
    /// The class represents a time format.
    /// </summary>
    public sealed class TimeFormat : IEquatable<TimeFormat>
    {
        /// <summary>
        /// String representation of <see cref="TimeFormat"/>.
        /// </summary>
        private readonly String format;

        /// <summary>
        /// Hidden constructor.
        /// </summary>
        /// <param name="format">String representation of TimeFormat.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument is null or empty.</exception>
        private TimeFormat(String format)
        {
            // The constructor is private, so instances come only from the static properties below.
            // The stored format is therefore never null or empty.
            if (String.IsNullOrEmpty(format))
                throw new ArgumentNullException("format");

            this.format = format;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(TimeFormat other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Equality uses an ordinal comparison of the stored strings. As a result, two separate
            // reads of the same property compare equal even though each read creates a new object.
            return string.Equals(this.format, other.format);
        }

        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // The constructor rejects null, so the zero branch is never reached. The hash follows
            // the same string that Equals compares.
            return (this.format != null ? this.format.GetHashCode() : 0);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the cast, and the result is false.
            return Equals(obj as TimeFormat);
        }

        /// <summary>
        /// Returns an internal string representation of the object.
        /// </summary>
        /// <returns>Internal string representation that was passed during object construction.</returns>
        internal String GetRepresentation()
        {
            // Timecode uses this raw text to write its timeFormat element.
            return this.format;
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode24
        {
            // Each read creates a new instance, so comparisons must go through Equals rather than
            // through references.
            get { return new TimeFormat("timeFormat/2997DropTimecode24"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode25
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode25"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat DropTimecode2997
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode2997"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat NonDropTimecode2997
        {
            get { return new TimeFormat("timeFormat/2997NonDropTimecode2997"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode30
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode30"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode50
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode50"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat DropTimecode5994
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode5994"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat NonDropTimecode5994
        {
            get { return new TimeFormat("timeFormat/2997NonDropTimecode5994"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode60
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode60"); }
        }

        /// <summary>
        /// Gets a list of possible TimeFormat values for further usage.
        /// </summary>
        public static TimeFormat Timecode23976
        {
            get { return new TimeFormat("timeFormat/2997DropTimecode23976"); }
        }
    }

    /// <summary>
    /// The class represents a time value in conventional SMPTE (Society of Motion Picture and Television Engineers) Timecode format. Timecode values do not by themselves indicate a total elapsed time and have no implied sampling rate. The format is unambiguous as defined inside SMPTE 12M.
    /// </summary>
    public sealed class Timecode : XmpTypeBase, IEquatable<Timecode>
    {
        /// <summary>
        /// Value of time format
        /// </summary>
        private TimeFormat format;

        /// <summary>
        /// Value of time in the specified format
        /// </summary>
        private String timeValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="Timecode"/> with its properties.
        /// </summary>
        /// <param name="format">Timecode format. Represents by speed, type and scales.</param>
        /// <param name="timeValue">Time value of the format</param>
        public Timecode(TimeFormat format, String timeValue)
        {
            // Nothing is checked here, so either value may be null at construction.
            this.Format = format;
            this.TimeValue = timeValue;
        }

        /// <summary>
        /// Gets or sets the value of time format
        /// </summary>
        public TimeFormat Format
        {
            get { return this.format; }
            set { this.format = value; }
        }

        /// <summary>
        /// Gets or sets the value of time in the specified format
        /// </summary>
        public string TimeValue
        {
            get { return this.timeValue; }
            set { this.timeValue = value; }
        }

        /// <summary>
        /// Gets the XMP form of the current object.
        /// </summary>
        /// <returns>XMP form of the current object.</returns>
        public override string GetXmpRepresentation()
        {
            StringBuilder builder = new StringBuilder();

            // Format must be non-null, because GetRepresentation is called on it directly. A null
            // TimeValue is written as empty text by AppendFormat.
            builder.AppendFormat("<{0}>{1}</{0}>{2}", "xmpDM:timeFormat", Format.GetRepresentation(), '\n');
            builder.AppendFormat("<{0}>{1}</{0}>{2}", "xmpDM:timeValue", TimeValue, '\n');

            return builder.ToString();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(Timecode other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // object.Equals handles a null Format on either side. Otherwise it calls
            // TimeFormat.Equals(object), so formats match by their string.
            return object.Equals(Format, other.Format) && string.Equals(TimeValue, other.TimeValue);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // After the reference checks, the cast gives null for other types, and the result is
            // false.
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as Timecode);
        }

        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiplication by 397 wrap instead of throwing when the build
            // uses overflow checking. For example, a format hash of 10 and a value hash of 3 give
            // (10 * 397) ^ 3 = 3970 ^ 3 = 3969. Null parts count as 0.
            unchecked
            {
                return ((Format != null ? Format.GetHashCode() : 0) * 397) ^
                       (TimeValue != null ? TimeValue.GetHashCode() : 0);
            }
        }
    }
}
