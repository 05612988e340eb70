/*
 * Holds ID3v1 fields in the base class's store of values keyed by name, with each property reading
 * and writing under a tag name looked up from StringTable. A new tag starts with a default version
 * string and the genre Other. Setting TrackNumber writes a second version string, and clearing it
 * restores the first and removes the track value, so the stored version follows whether a track
 * number is present. GetProperties reads every property through reflection and pairs the editable
 * ones with setter delegates.
 */
using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents the ID3V1 metadata package that contains <see cref="T:GalnoRas.Metadata.Common.Metadata" />
    /// properties that are common to ID3V1.
    /// </summary>
    public sealed class ID3V1Tag : ID3Tag
    {

        /// <summary>
        ///  Constructor for ID3V1 class objects
        /// </summary>
        public ID3V1Tag() : base(MetadataType.ID3V1) 
        {
            // The tag starts with the same version string that TrackNumber writes when it is set
            // to null, so a new tag matches a tag whose track number has been cleared.
            SetVersion(StringTable.GetTagName(-510283051));
            // The genre goes through SetGenreValue so it is stored in the int form that the
            // GenreValue getter expects.
            SetGenreValue(ID3V1Genre.Other);
        }


        /// <summary>
        /// Gets the Version of ID3 tag.
        /// </summary>
        public override string Version => GetValue(StringTable.GetTagName(-510283097)).ToClass<string>();

        /// <summary>
        /// Gets the artist name.
        /// </summary>
        public string Artist 
        {
            get { return GetValue(StringTable.GetTagName(-510283035)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510283035), (object)value); }
        }

        /// <summary>
        /// Gets the album name.
        /// </summary>
        public string Album
        {
            get { return GetValue(StringTable.GetTagName(-510283024)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510283024), (object)value); }
        }

        /// <summary>
        /// Returns Gets the Genre
        /// </summary>
        public ID3V1Genre GenreValue => (ID3V1Genre)(byte)GetValue(StringTable.GetTagName(-510283063)).ToStruct<int>(0);

        /// <summary>
        /// The enum is stored as its byte value widened to int. GenreValue narrows it back through
        /// byte, so a stored int such as 256 would read back as 0 in the default unchecked context.
        /// </summary>
        internal void SetGenreValue(ID3V1Genre value) { SetValue(StringTable.GetTagName(-510283063), (object)(int)(byte)value); }
        /// <summary>
        /// Gets the comment.
        /// </summary>
        public string Comment
        {
            get { return GetValue(StringTable.GetTagName(-510276465)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510276465), (object)value); }
        }


        /// <summary>
        /// Gets the song name.
        /// </summary>
        public string Title
        {
            get { return GetValue(StringTable.GetTagName(-510282983)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510282983), (object)value); }
        }

        /// <summary>
        /// Gets the year.
        /// </summary>
        public string Year
        {
            get { return GetValue(StringTable.GetTagName(-510283012)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510283012), (object)value); }
        }

        /// <summary>
        /// Gets the track number.
        /// </summary>
        public int? TrackNumber
        {
            get { return GetValue(StringTable.GetTagName(-510283087)).ToStruct<int>(); }
            set
            {
                // TrackNumber = 5 stores 5 and writes the second version string. TrackNumber =
                // null writes the constructor's version string back and removes the track key, so
                // the getter then finds no value.
                if (value.HasValue)
                {
                    SetValue(StringTable.GetTagName(-510283087), (object)value.Value);
                    SetVersion(StringTable.GetTagName(-510283129));
                }
                else
                {
                    SetVersion(StringTable.GetTagName(-510283051));
                    RemoveValue(StringTable.GetTagName(-510283087));
                }
            }
        }

        /// <summary>
        /// Version has no public setter. This method writes the key the Version getter reads, and
        /// within this class it is called by the constructor and by the TrackNumber setter.
        /// </summary>
        internal void SetVersion(string value) { SetValue(StringTable.GetTagName(-510283097), (object)value); }
        /// <summary>
        /// Version and GenreValue get null setters and pass true as the fourth argument, while the
        /// other properties pass false and get delegates. The TrackNumber delegate assigns through
        /// the property, so editing it through a descriptor also switches the stored version.
        /// Values are read once, when the array is built.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            return new PropertyDescriptor[] {
              PropertyDescriptor.Create("Version", GetType().InvokeMember("Version", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), true, false, null),
              PropertyDescriptor.Create("Artist", GetType().InvokeMember("Artist", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { Artist = value as String; }),
              PropertyDescriptor.Create("Album", GetType().InvokeMember("Album", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { Album = value as String; }),
              PropertyDescriptor.Create("GenreValue", GetType().InvokeMember("GenreValue", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as Nullable<GalnoRas.Metadata.Formats.Audio.ID3V1Genre>, typeof(Nullable<GalnoRas.Metadata.Formats.Audio.ID3V1Genre>), true, false, null),
              PropertyDescriptor.Create("Comment", GetType().InvokeMember("Comment", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { Comment = value as String; }),
              PropertyDescriptor.Create("Title", GetType().InvokeMember("Title", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { Title = value as String; }),
              PropertyDescriptor.Create("Year", GetType().InvokeMember("Year", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { Year = value as String; }),
              PropertyDescriptor.Create("TrackNumber", GetType().InvokeMember("TrackNumber", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as Nullable<int>, typeof(Nullable<int>), false, false, delegate(object value) { TrackNumber = value as Nullable<int>; })
          };
        }
    }
}
