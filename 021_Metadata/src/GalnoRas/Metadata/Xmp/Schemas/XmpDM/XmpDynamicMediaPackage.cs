namespace GalnoRas.Metadata.Xmp.Schemas.XmpDM
{
    using System;
    using GalnoRas.Metadata.Xmp.Types;
    using GalnoRas.Metadata.Xmp.Types.Basic;
    using GalnoRas.Metadata.Xmp.Types.Complex;
    using GalnoRas.Metadata.Xmp.Types.Derived;

    /// <summary>
    /// XMP to store dynamic media properties of audio and video files.
    /// </summary>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/ReadXmpData.cs" region="ReadXmpTemplates" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/SaveReadAndRemoveXmpData.cs" region="ReadXmpTemplate" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/RemoveXmpData.cs" region="RemoveXmpTemplate" lang="C#"/>
    /// </example>
    /// <example>
    /// <code source="GalnoRas.Metadata.Examples.CSharp/06.Metadata/XmpTemplates/ChangeXmpData.cs" region="ChangeXmpTemplate" lang="C#"/>
    /// </example>
    public sealed class XmpDynamicMediaPackage : XmpPackage
    {
        #region Inherited methods

        /// <summary>
        /// Add value in XMP container
        /// </summary>
        /// <param name="key">PropertyExtended name or sheme</param>
        /// <param name="value">PropertyExtended value</param>
        /// <exception cref="ArgumentNullException">Key can not be null.</exception>
        public override void AddValue(string key, string value)
        {
            // Empty keys are rejected along with null, both as ArgumentNullException, before
            // ToLower could run on a null reference.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "Key argument can not be null.");
            }

            // Matching uses the lowered key, so a case label only matches when its constant is all
            // lowercase. The key as given, not the lowered copy, is what gets stored.
            switch (key.ToLower())
            {
                // The text value goes to an integer setter instead of the base, so it is stored as
                // an integer type rather than as plain text.
                case XmpDnamicMediaPackageProperties.RelativeTimestamp:
                    SetXmpIntegerValue(key, value);
                    break;
                // As above, the text is turned into a boolean value rather than stored as text.
                case XmpDnamicMediaPackageProperties.Good:
                    SetXmpBooleanValue(key, value);
                    break;
                default:
                    // All other keys take the base behaviour with the original, unlowered key.
                    base.AddValue(key, value);
                    break;
            }
        }

        #endregion

        #region XmpDM properties
        /// <summary>
        /// Set the absolute path for a file containing peak audio
        /// </summary>
        /// <param name="uri">Absolute path for a file containing peak audio</param>
        public void SetAbsPeakAudioFilePath(string uri)
        {
            // String setters in this class wrap their argument in XmpText, so the value is written
            // as plain text with no parsing.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AbsPeakAudioFilePath, new XmpText(uri));
        }

        /// <summary>
        /// The name of the album the file (audio file) belongs to.
        /// </summary>
        public void SetAlblum(string album)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Album, new XmpText(album));
        }

        /// <summary>
        /// 	An alternative tape name, set in the shooting or logging process.
        /// </summary>
        public void SetAltTapeName(string altTapeName)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AltTapeName, new XmpText(altTapeName));
        }

        /// <summary>
        /// Set an alternative time code timecode.
        /// </summary>
        public void SetAltTimeCode(Timecode timecode)
        {
            // The Timecode instance is stored as passed, without being wrapped in another type.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AltTimecode, timecode);
        }

        /// <summary>
        /// The artist or artists who performed this file's content.
        /// </summary>
        public void SetArtist(string artist)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Artist, new XmpText(artist));
        }

        /// <summary>
        /// The audio channel type
        /// </summary>
        public void SetAudioChannelType(AudioChannelType audioChannelType)
        {
            // Stored as the enum member name, so renaming a member of AudioChannelType changes the
            // text written to the file.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AudioChannelType, new XmpText(audioChannelType.ToString()));
        }

        /// <summary>
        /// The file's sample rate.
        /// </summary>
        public void SetAudioSampleRate(int rate)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AudioSampleRate, new XmpInteger(rate));
        }

        /// <summary>
        /// The audio sample type.
        /// </summary>
        public void SetAudioSampleType(AudioSampleType audioSampleType)
        {
            // Stored as the enum member name, as with the channel type above.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.AudioSampleType, new XmpText(audioSampleType.ToString()));
        }

        /// <summary>
        /// Camera Angle data.
        /// </summary>
        public void SetCameraAngle(string cameraAngle)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.CameraAngle, new XmpText(cameraAngle));
        }

        /// <summary>
        /// Stored as plain text under CameraLabel, like the other string setters here.
        /// </summary>
        public void SetCameraLabel(string cameraLabel)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.CameraLabel, new XmpText(cameraLabel));
        }

        /// <summary>
        /// Camera move data
        /// </summary>
        public void SetCameraMove(string cameraMove)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.CameraMove, new XmpText(cameraMove));
        }

        /// <summary>
        /// The name of the client.
        /// </summary>
        public void SetClient(string client)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Client, new XmpText(client));
        }

        /// <summary>
        /// A comment on the file; not a comment about a marker.
        /// </summary>
        public void SetComment(string comment)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Comment, new XmpText(comment));
        }

        /// <summary>
        /// The name of the composer.
        /// </summary>
        /// <param name="composer">The name of the composer.</param>
        public void SetComposer(string composer)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Composer, new XmpText(composer));
        }

        /// <summary>
        /// The name of the director.
        /// </summary>
        public void SetDirector(string director)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Director, new XmpText(director));
        }

        /// <summary>
        /// The name of the director of photography.
        /// </summary>
        public void SetDirectorPhotography(string directorPhotography)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.DirectorPhotography, new XmpText(directorPhotography));
        }

        /// <summary>
        /// The duration of the file.
        /// </summary>
        public void SetDuration(Time duration)
        {
            // The Time value is stored directly as a typed value, not converted to text.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Duration, duration);
        }

        /// <summary>
        /// That audio engineer's name.
        /// </summary>
        public void SetEngineer(string engineer)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Engineer, new XmpText(engineer));
        }

        /// <summary>
        /// The file's data rate.
        /// </summary>
        public void SetFileDataRate(Rational rate)
        {
            // The Rational is stored as given, so its numerator and denominator are kept rather
            // than reduced to text here.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.FileDataRate, rate);
        }

        /// <summary>
        /// The audio's music genre.
        /// </summary>
        public void SetGenre(string genre)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Genre, new XmpText(genre));
        }

        /// <summary>
        /// A value of true indicates that this file is a keeper, for an interpretation of keeper.
        /// </summary>
        public void SetGood(bool good)
        {
            // Wrapped in XmpBoolean, so it is written as "True" or "False".
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Good, new XmpBoolean(good));
        }

        /// <summary>
        /// The musical instrument.
        /// </summary>
        public void SetInstrument(string instrument)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Instrument, new XmpText(instrument));
        }

        /// <summary>
        /// The length of the introductory section before the start of the logged clip.
        /// </summary>
        public void SetIntroTime(Time introTime)
        {
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.IntroTime, introTime);
        }

        /// <summary>
        /// The audio's musical key.
        /// </summary>
        public void SetKey(string key)
        {
            // This is the musical key property and has nothing to do with the key parameter of
            // AddValue.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.Key, new XmpText(key));
        }

        /// <summary>
        /// Log note.
        /// </summary>
        public void SetLogComment(string comment)
        {
            // LogComment is a separate property from Comment, and setting one leaves the other
            // unchanged.
            SetXmpTypeValue(XmpDnamicMediaPackageProperties.LogComment, new XmpText(comment));
        }
        #endregion
    }
}
