using System;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents a properties of the XMP Dynamic Media schema.
    /// </summary>
    /// <remarks>XMP Dynamic Media Schema from the XMP Specification Document, part 2.</remarks>
    public sealed class XmpDynamicMediaPackage : XmpPackage
    {
        /// <summary>
        /// Gets and sets the name of any available mono abs_peak audio file.
        /// </summary>
        public string AbsPeakAudioFilePath
        {
            // Plain text properties in this class write through base.Set, so they skip the type
            // routing in the Set override below. Each getter reads the same tag its setter writes.
            get => GetArray(StringTable.GetTagName(-510145357));
            set => base.Set(StringTable.GetTagName(-510145357), value);
        }

        /// <summary>
        /// Gets and sets the album
        /// </summary>
        public string Album
        {
            get => GetArray(StringTable.GetTagName(-510145390));
            set => base.Set(StringTable.GetTagName(-510145390), value);
        }

        /// <summary>
        /// Gets and sets the alternative tape name. External source tape name. For example, an external audio identifier for the director.
        /// </summary>
        public string AltTapeName
        {
            get => GetArray(StringTable.GetTagName(-510145440));
            set => base.Set(StringTable.GetTagName(-510145440), value);
        }

        /// <summary>
        /// Sets the alternative timecode (obsolete, use StartTimecode instead). This specifies the start timecode and the timescale to use.
        /// </summary>
        [Obsolete("AltTimecode has been deprecated. Please use StartTimecode instead.")]
        public XmpTimecode AltTimecode
        {
            // Write-only. The value reaches Set(string, XmpComplexType), which ignores null, so
            // assigning null leaves any stored timecode in place.
            set => Set(StringTable.GetTagName(-510145416), value);
        }

        /// <summary>
        /// Gets or sets the artist.
        /// </summary>
        public string Artist {
            get => GetArray(StringTable.GetTagName(-510145456));
            set => base.Set(StringTable.GetTagName(-510145456), value);
        }

        /// <summary>
        /// Gets and sets the audio channel type. One of Custom, Discrete, Left, Mono, Right, ... sample rate etc.
        /// </summary>
        public string AudioChannelType
        {
            get => GetArray(StringTable.GetTagName(-510145499));
            set => base.Set(StringTable.GetTagName(-510145499), value);
        }

        /// <summary>
        /// Gets and sets the audio compessor used.
        /// </summary>
        public string AudioCompressor
        {
            get => GetArray(StringTable.GetTagName(-510145536));
            set => base.Set(StringTable.GetTagName(-510145536), value);
        }

        /// <summary>
        /// Gets and sets the audio sample rate.
        /// </summary>
        public int? AudioSampleRate
        {
            get => GetInteger(StringTable.GetTagName(-510145508));
            set => SetNullableBoolean(StringTable.GetTagName(-510145508), value);
        }

        /// <summary>
        /// Gets and sets the audio sample type(e.g. 16Int, 32Float, ...).
        /// </summary>
        public string AudioSampleType
        {
            get => GetArray(StringTable.GetTagName(-510151688));
            set => base.Set(StringTable.GetTagName(-510151688), value);
        }

        /// <summary>
        /// Gets or sets the camera angle.
        /// </summary>
        public string CameraAngle
        {
            get => GetArray(StringTable.GetTagName(-510151724));
            set => base.Set(StringTable.GetTagName(-510151724), value);
        }

        /// <summary>
        /// Gets and sets the camera label.
        /// </summary>
        public string CameraLabel
        {
            get => GetArray(StringTable.GetTagName(-510151764));
            set => base.Set(StringTable.GetTagName(-510151764), value);
        }

        /// <summary>
        /// Gets or sets the camera model.
        /// </summary>
        public string CameraModel
        {
            get => GetArray(StringTable.GetTagName(-510145124));
            set => base.Set(StringTable.GetTagName(-510145124), value);
        }

        /// <summary>
        /// Gets and sets the camera move.
        /// </summary>
        public string CameraMove {
            get => GetArray(StringTable.GetTagName(-510151804));
            set => base.Set(StringTable.GetTagName(-510151804), value);
        }

        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        public string Client {
            get => GetArray(StringTable.GetTagName(-510145164));
            set => base.Set(StringTable.GetTagName(-510145164), value);
        }
        
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment {
            get => GetArray(StringTable.GetTagName(-510145207));
            set => base.Set(StringTable.GetTagName(-510145207), value);
        }

        /// <summary>
        /// Gets or sets the composer.
        /// </summary>
        public string Composer {
            get => GetArray(StringTable.GetTagName(-510151779));
            set => base.Set(StringTable.GetTagName(-510151779), value);
        }

        /// <summary>
        /// Gets and sets the director.
        /// </summary>
        public string Director {
            get => GetArray(StringTable.GetTagName(-510151824));
            set => base.Set(StringTable.GetTagName(-510151824), value);
        }

        /// <summary>
        /// Gets and sets the director of photography.
        /// </summary>
        public string DirectorPhotography {
            get => GetArray(StringTable.GetTagName(-510151861));
            set => base.Set(StringTable.GetTagName(-510151861), value);
        }

        /// <summary>
        /// Sets the duration.
        /// </summary>
        public XmpTime Duration
        {
            // Write-only. Null is ignored by the complex Set override, so it cannot clear a stored
            // duration. CreateComplexType builds an XmpTime for this tag.
            set => Set(StringTable.GetTagName(-510145187), value);
        }

        /// <summary>
        /// Gets or sets the engineer.
        /// </summary>
        public string Engineer {
            get => GetArray(StringTable.GetTagName(-510151893));
            set => base.Set(StringTable.GetTagName(-510151893), value);
        }

        /// <summary>
        /// Gets and sets the file data rate, in megabytes(1,000,000 bytes, not 2 ^ 20) per second.
        /// </summary>
        public XmpRational FileDataRate
        {
            // Text assigned to this tag through Set(string, string) is routed to SetRationalOrText
            // instead of being passed to the base.
            get => GetRational(StringTable.GetTagName(-510151874));
            set => Set(StringTable.GetTagName(-510151874), value);
        }

        /// <summary>
        /// Gets and sets the genre of the audio. for example vaudeville, comedy or drama.
        /// </summary>
        public string Genre {
            get => GetArray(StringTable.GetTagName(-510145232));
            set => base.Set(StringTable.GetTagName(-510145232), value);
        }

        /// <summary>
        /// Gets and sets a boolean value indicating whether the file is formally "good".
        /// </summary>
        public bool? Good
        {
            // Text for this tag is routed to SetBooleanOrText by the Set override below.
            get => GetBoolean(StringTable.GetTagName(-510151915));
            set => SetNullableBoolean(StringTable.GetTagName(-510151915), value);
        }

        /// <summary>
        /// Gets and sets the instrument.
        /// </summary>
        public string Instrument {
            get => GetArray(StringTable.GetTagName(-510151964));
            set => base.Set(StringTable.GetTagName(-510151964), value);
        }

        /// <summary>
        /// Sets the time of the video at which the relevant and recognizable audio starts.
        /// </summary>
        /// <remarks>
        /// The IntroTime has been subject to renaming in some previous versions of the Dynamic Media Schema.
        /// Other obsolete names are FadeInTime and FadeInDuration.
        /// </remarks>
        public XmpTime IntroTime
        {
            set => Set(StringTable.GetTagName(-510151939), value);
        }

        /// <summary>
        /// Gets and sets the audio Key
        /// </summary>
        public string Key {
            get => GetArray(StringTable.GetTagName(-510151977));
            set => base.Set(StringTable.GetTagName(-510151977), value);
        }

        /// <summary>
        /// Gets and sets a named time annotation Comment
        /// </summary>
        public string LogComment {
            get => GetArray(StringTable.GetTagName(-510145274));
            set => base.Set(StringTable.GetTagName(-510145274), value);
        }

        /// <summary>
        /// Gets and sets a boolean value indicating whether the audio is formally "loop-able".
        /// </summary>
        public bool? Loop {
            get => GetBoolean(StringTable.GetTagName(-510152025));
            set => SetNullableBoolean(StringTable.GetTagName(-510152025), value);
        }

        /// <summary>
        /// Gets and sets the number of beats in the audio.
        /// </summary>
        public double? NumberOfBeats
        {
            get => GetReal(StringTable.GetTagName(-510152010));
            set => SetNullableBoolean(StringTable.GetTagName(-510152010), value);
        }

        /// <summary>
        /// Sets the time of the video at which the relevant and recognizable audio ends.
        /// </summary>
        public XmpTime OutCue
        {
            set => Set(StringTable.GetTagName(-510152052), value);
        }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        public string ProjectName
        {
            get => GetArray(StringTable.GetTagName(-510152095));
            set => base.Set(StringTable.GetTagName(-510152095), value);
        }

        /// <summary>
        /// Sets the relative timestamp and the timescale to use.
        /// </summary>
        public XmpTime RelativeTimestamp
        {
            set => Set(StringTable.GetTagName(-510152071), value);
        }

        /// <summary>
        /// Gets and sets the audio release date
        /// </summary>
        public DateTime? ReleaseDate
        {
            get => GetDate(StringTable.GetTagName(-510145249));
            set => SetNullableBoolean(StringTable.GetTagName(-510145249), value);
        }

        /// <summary>
        /// Gets and sets the shot date.
        /// </summary>
        public DateTime? ShotDate
        {
            get => GetDate(StringTable.GetTagName(-510152101));
            // Written with an explicit format looked up from the string table. IptcLastEdited in
            // the extension package uses the same format key, so both dates get one format string.
            set => SetNullableDateWithFormat(StringTable.GetTagName(-510152101), value, StringTable.GetTagName(-510145897));
        }

        /// <summary>
        /// Sets the time of the track where the relevant and recognizable audio starts.
        /// </summary>
        public XmpTimecode StartTimecode
        {
            // CreateComplexType builds an XmpTimecode for this tag, matching this setter's type.
            // It builds the same type for AltTimecode.
            set => Set(StringTable.GetTagName(-510152146), value);
        }

        /// <summary>
        /// Gets and sets the take number.
        /// </summary>
        public int? TakeNumber
        {
            get => GetInteger(StringTable.GetTagName(-510152188));
            set => SetNullableBoolean(StringTable.GetTagName(-510152188), value);
        }

        /// <summary>
        /// Gets and sets the audio tempo in beats per minute, can be fractional.
        /// </summary>
        public double? Tempo
        {
            get => GetReal(StringTable.GetTagName(-510152163));
            set => SetNullableBoolean(StringTable.GetTagName(-510152163), value);
        }

        /// <summary>
        /// Gets and sets the track number.
        /// </summary>
        public int? TrackNumber
        {
            get => GetInteger(StringTable.GetTagName(-510152205));
            set => SetNullableBoolean(StringTable.GetTagName(-510152205), value);
        }

        /// <summary>
        /// Sets the mattes, tracking & compositing the color to use for premultiplied alpha.
        /// </summary>
        public XmpColorantBase VideoAlphaPremultipleColor
        {
            // Write-only. This is the only tag the complex Set override stores as value.Clone()
            // rather than as the caller's instance.
            set => Set(StringTable.GetTagName(-510152245), value);
        }

        /// <summary>
        /// Gets and sets a boolean indicating whether the 'transparent' value in the alpha channel is actually 1.0.
        /// </summary>
        public bool? VideoAlphaUnityIsTransparent
        {
            get => GetBoolean(StringTable.GetTagName(-510152276));
            set => SetNullableBoolean(StringTable.GetTagName(-510152276), value);
        }

        /// <summary>
        /// Gets and sets the video frame rate
        /// </summary>
        public double? VideoFrameRate
        {
            get => GetReal(StringTable.GetTagName(-510152293));
            set => SetNullableBoolean(StringTable.GetTagName(-510152293), value);
        }

        /// <summary>
        /// Sets the video frame size (width x height x unit)
        /// </summary>
        public XmpDimensions VideoFrameSize
        {
            set => Set(StringTable.GetTagName(-510152336), value);
        }

        /// <summary>
        /// Gets and sets the width of a single frame pixel over its height.
        /// </summary>
        public XmpRational VideoPixelAspectRatio
        {
            get => GetRational(StringTable.GetTagName(-510152371));
            set => Set(StringTable.GetTagName(-510152371), value);
        }

        /// <summary>
        /// Gets and sets a boolean indicating if the audio file is part of a collection.
        /// </summary>
        public bool? PartOfCompilation
        {
            get => GetBoolean(StringTable.GetTagName(-510152397));
            set => SetNullableBoolean(StringTable.GetTagName(-510152397), value);
        }

        /// <summary>
        /// Sets the simple property value.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public override void Set(string name, string value)
        {
            // AudioSampleRate, TakeNumber, TrackNumber
            if (name == StringTable.GetTagName(-510145508)
                || name == StringTable.GetTagName(-510152188)
                || name == StringTable.GetTagName(-510152205))
            {
                // Tag names are compared with ==, which is ordinal and case-sensitive, so a name
                // that differs only in case falls through to base.Set. Each tag appears in one
                // branch only, so the order of the branches does not matter.
                SetIntegerOrText(name, value);
            }
            // FileDataRate, VideoPixelAspectRatio
            else if (name == StringTable.GetTagName(-510151874)
                || name == StringTable.GetTagName(-510152371))
            {
                // These tags must match the XmpRational properties above, or their text would
                // reach base.Set unconverted.
                SetRationalOrText(name, value);
            }
            // Good, Loop, VideoAlphaUnityIsTransparent, PartOfCompilation
            else if (name == StringTable.GetTagName(-510151915)
                || name == StringTable.GetTagName(-510152025)
                || name == StringTable.GetTagName(-510152276)
                || name == StringTable.GetTagName(-510152397))
            {
                SetBooleanOrText(name, value);
            }
            // NumberOfBeats, Tempo, VideoFrameRate
            else if (name == StringTable.GetTagName(-510152010)
                || name == StringTable.GetTagName(-510152163)
                || name == StringTable.GetTagName(-510152293))
            {
                SetRealOrText(name, value);
            }
            // ShotDate, ReleaseDate
            else if (name == StringTable.GetTagName(-510152101)
                || name == StringTable.GetTagName(-510145249))
            {
                // These tags must match the DateTime? properties, or text dates for them would go
                // to base.Set instead.
                SetDateOrText(name, value);
            }
            else
            {
                // Every tag not listed above, including all plain text properties, is handled by
                // the base package.
                base.Set(name, value);
            }
        }

        /// <summary>
        /// Sets the complex property value.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public override void Set(string name, XmpComplexType value)
        {
            // A null complex value is dropped without notice. It never removes or clears the
            // property.
            if (value == null)
                return;
            if (name == StringTable.GetTagName(-510152245))
            {
                // Only the colorant tag is stored as a clone. Every other complex value is passed
                // on as given.
                base.Set(name, value.Clone());
            }
            else
                base.Set(name, value);
        }

        /// <summary>
        /// Maps each complex tag to a new, empty instance of the type its setter takes. A new
        /// complex property needs an entry here as well as a setter.
        /// </summary>
        internal override XmpComplexType CreateComplexType(string name)
        {
            // AltTimecode, StartTimecode
            if (name == StringTable.GetTagName(-510145416)
                || name == StringTable.GetTagName(-510152146))
            {
                return new XmpTimecode();
            }

            // Duration, IntroTime, OutCue, RelativeTimestamp
            if (name == StringTable.GetTagName(-510145187)
                || name == StringTable.GetTagName(-510151939)
                || name == StringTable.GetTagName(-510152052)
                || name == StringTable.GetTagName(-510152071))
            {
                return new XmpTime();
            }

            // VideoAlphaPremultipleColor
            if (name == StringTable.GetTagName(-510152245))
            {
                return new XmpColorantBase();
            }

            // VideoFrameSize
            if (name == StringTable.GetTagName(-510152336))
            {
                return new XmpDimensions();
            }

            // Tags not listed here fall back to the base package.
            return base.CreateComplexType(name);
        }

        /// <summary>
        /// Sets the type of the audio channel.
        /// </summary>
        /// <param name="audioChannelType">Type of the audio channel.</param>
        public void SetAudioChannelType(XmpAudioChannelType audioChannelType)
        {
            // This goes through the AudioChannelType property, so the stored text is whatever
            // GetValue returns, and it is written by base.Set.
            AudioChannelType = audioChannelType.GetValue();
        }

        /// <summary>
        /// Sets the type of the audio sample.
        /// </summary>
        /// <param name="audioSampleType">Type of the audio sample.</param>
        public void SetAudioSampleType(XmpAudioSampleType audioSampleType)
        {
            // Like SetAudioChannelType, this stores only the text form, through the
            // AudioSampleType property.
            AudioSampleType = audioSampleType.GetValue();
        }
    }
}
