/*
 * Exposes APEv2 tag fields as typed properties over the base class's store of values keyed by
 * name. The internal constructor takes entries that have already been read, keeps the array, and
 * copies each entry's name and value into that store. Each property getter then reads back under a
 * tag name looked up from StringTable, and the matching internal setter writes under that same
 * name. GetProperties reads every property through reflection and pairs it with a setter delegate,
 * so edits made through descriptors use the same keys the getters read.
 */
using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents the APEv2 metadata package that contains <see cref="T:GalnoRas.Metadata.Common.Metadata" /> properties that are common to APEv2.
    /// </summary>
    public sealed class ApePackage : CustomPackage  
    {
        /// <summary>
        /// The entries exactly as they were passed to the constructor. They are kept only so
        /// GetItems can hand them back, and none of the Set methods ever update them.
        /// </summary>
        private readonly MetadataEntryBase[] items;


        /// <summary>
        /// The constructor is internal, so only code in this assembly builds instances from parsed
        /// entries. The base call marks the package as MetadataType.ApeV2.
        /// </summary>
        internal ApePackage(MetadataEntryBase[] items) : base(MetadataType.ApeV2) 
        {
            // The field holds the caller's array reference, not a copy, so any later change to
            // that array is what GetItems returns.
            this.items = items;

            // A null array throws NullReferenceException here because foreach dereferences it. An
            // empty array stores no values at all.
            foreach (var item in items)
            {
                // Each entry becomes one stored value under its own name, so a typed property only
                // sees an entry whose name equals the tag name that property looks up.
                SetValue(item.Name(), item.Value());
            }
        }


        /// <summary>
        /// Gets the Song name.
        /// </summary>
        public string Title => GetValue(StringTable.GetTagName(-510276570)).ToClass<string>();

        /// <summary>
        /// Each Set method writes under the same key its getter reads. It changes only the base
        /// store, so after SetTitle the items array still holds the original entries.
        /// </summary>
        internal void SetTitle(string value) { SetValue(StringTable.GetTagName(-510276570), (object)value); }
        /// <summary>
        /// Gets the Subtitle / Quality.
        /// </summary>
        public string Subtitle => GetValue(StringTable.GetTagName(-510282866)).ToClass<string>();

        internal void SetSubtitle(string value) { SetValue(StringTable.GetTagName(-510282866), (object)value); }
        /// <summary>
        /// Gets the Performer.
        /// </summary>
        public string Artist => GetValue(StringTable.GetTagName(-510282826)).ToClass<string>();

        internal void SetArtist(string value) { SetValue(StringTable.GetTagName(-510282826), (object)value); }
        /// <summary>
        /// Gets the Album.
        /// </summary>
        public string Album => GetValue(StringTable.GetTagName(-510282849)).ToClass<string>();

        internal void SetAlbum(string value) { SetValue(StringTable.GetTagName(-510282849), (object)value); }
        /// <summary>
        /// Gets the First Release Album.
        /// </summary>
        public string DebutAlbum => GetValue(StringTable.GetTagName(-510282901)).ToClass<string>();

        internal void SetDebutAlbum(string value) { SetValue(StringTable.GetTagName(-510282901), (object)value); }
        /// <summary>
        /// Gets the Music label, company.
        /// </summary>
        public string Publisher => GetValue(StringTable.GetTagName(-510276558)).ToClass<string>();

        internal void SetPublisher(string value) { SetValue(StringTable.GetTagName(-510276558), (object)value); }
        /// <summary>
        /// Gets the Conductor.
        /// </summary>
        public string Conductor => GetValue(StringTable.GetTagName(-510282887)).ToClass<string>();

        /// <summary>
        /// Track, declared next, has no Set method. Its value comes only from the constructor's
        /// entries, and its descriptor in GetProperties is created with a null setter.
        /// </summary>
        internal void SetConductor(string value) { SetValue(StringTable.GetTagName(-510282887), (object)value); }
        /// <summary>
        /// Gets the Track number.
        /// </summary>
        public int? Track => GetValue(StringTable.GetTagName(-510282935)).ToStruct<int>();
        /// <summary>
        /// Gets the Composer.
        /// </summary>
        public string Composer => GetValue(StringTable.GetTagName(-510282843)).ToClass<string>();

        internal void SetComposer(string value) { SetValue(StringTable.GetTagName(-510282843), (object)value); }
        /// <summary>
        /// Gets the Comment.
        /// </summary>
        public string Comment => GetValue(StringTable.GetTagName(-510276606)).ToClass<string>();

        /// <summary>
        /// Comment reads and writes only its own key. Nothing here links it to any other field.
        /// </summary>
        internal void SetComment(string value) { SetValue(StringTable.GetTagName(-510276606), (object)value); }
        /// <summary>
        /// Gets the Copyright info.
        /// </summary>
        public string Copyright => GetValue(StringTable.GetTagName(-510276596)).ToClass<string>();

        internal void SetCopyright(string value) { SetValue(StringTable.GetTagName(-510276596), (object)value); }
        /// <summary>
        /// Gets the Publicationright (Produced for).
        /// </summary>
        public string PublicationRight => GetValue(StringTable.GetTagName(-510282923)).ToClass<string>();

        internal void SetPublicationRight(string value) { SetValue(StringTable.GetTagName(-510282923), (object)value); }
        /// <summary>
        /// Gets the filename(s). URL if the bitstream contained in another file (from which only a part of the larger file is played), or is accessible via a WAN or the internet.
        /// </summary>
        public string File => GetValue(StringTable.GetTagName(-510282962)).ToClass<string>();

        /// <summary>
        /// The string is stored exactly as given, whether it holds a file name or a URL. No parsing
        /// or checking happens here.
        /// </summary>
        internal void SetFile(string value) { SetValue(StringTable.GetTagName(-510282962), (object)value); }
        /// <summary>
        /// Gets the ISBN of Item.
        /// </summary>
        public string Isbn => GetValue(StringTable.GetTagName(-510282801)).ToClass<string>();

        internal void SetIsbn(string value) { SetValue(StringTable.GetTagName(-510282801), (object)value); }
        /// <summary>
        /// Gets the Record location.
        /// </summary>
        public string RecordLocation => GetValue(StringTable.GetTagName(-510276580)).ToClass<string>();

        internal void SetRecordLocation(string value) { SetValue(StringTable.GetTagName(-510276580), (object)value); }
        /// <summary>
        /// Gets the Genre (LIST).
        /// </summary>
        public string Genre => GetValue(StringTable.GetTagName(-510282762)).ToClass<string>();

        /// <summary>
        /// The genre is kept as a single string. No splitting into list items takes place in this
        /// class.
        /// </summary>
        internal void SetGenre(string value) { SetValue(StringTable.GetTagName(-510282762), (object)value); }
        /// <summary>
        /// Gets the International Standard Recording Code of the music.
        /// </summary>
        public string Isrc => GetValue(StringTable.GetTagName(-510282814)).ToClass<string>();

        internal void SetIsrc(string value) { SetValue(StringTable.GetTagName(-510282814), (object)value); }
        /// <summary>
        /// Gets the Abstract.
        /// </summary>
        public string Abstract => GetValue(StringTable.GetTagName(-510282949)).ToClass<string>();

        internal void SetAbstract(string value) { SetValue(StringTable.GetTagName(-510282949), (object)value); }
        /// <summary>
        /// Gets the Language(s).
        /// </summary>
        public string Language => GetValue(StringTable.GetTagName(-510282796)).ToClass<string>();

        internal void SetLanguage(string value) { SetValue(StringTable.GetTagName(-510282796), (object)value); }
        /// <summary>
        /// Gets the ISBN of Source Item.
        /// </summary>
        public string Bibliography => GetValue(StringTable.GetTagName(-510283004)).ToClass<string>();

        /// <summary>
        /// Like every Set method here, this one passes a null argument straight on to SetValue, so
        /// null travels through this method unchanged.
        /// </summary>
        internal void SetBibliography(string value) { SetValue(StringTable.GetTagName(-510283004), (object)value); }


        /// <summary>
        /// Returns the constructor's array itself. Callers therefore see the entries as first read,
        /// not the values changed later through the Set methods.
        /// </summary>
        internal MetadataEntryBase[] GetItems()
        {
            return items;
        }

        /// <summary>
        /// Builds one descriptor per public property, 20 in all, in the order the properties are
        /// declared.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Each current value is read once, when the array is built, by calling InvokeMember
            // with a property-name string and GetProperty binding. The descriptors therefore hold
            // a snapshot, and a name that doesn't match a property fails only at run time. The
            // setter delegates cast with "as String", so a value that is not a string reaches the
            // Set method as null. Track is read "as Nullable<int>" and gets no setter.
            return new PropertyDescriptor[] {
              PropertyDescriptor.Create("Title", GetType().InvokeMember("Title", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetTitle(value as String); }),
              PropertyDescriptor.Create("Subtitle", GetType().InvokeMember("Subtitle", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetSubtitle(value as String); }),
              PropertyDescriptor.Create("Artist", GetType().InvokeMember("Artist", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetArtist(value as String); }),
              PropertyDescriptor.Create("Album", GetType().InvokeMember("Album", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetAlbum(value as String); }),
              PropertyDescriptor.Create("DebutAlbum", GetType().InvokeMember("DebutAlbum", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetDebutAlbum(value as String); }),
              PropertyDescriptor.Create("Publisher", GetType().InvokeMember("Publisher", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetPublisher(value as String); }),
              PropertyDescriptor.Create("Conductor", GetType().InvokeMember("Conductor", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetConductor(value as String); }),
              PropertyDescriptor.Create("Track", GetType().InvokeMember("Track", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as Nullable<int>, typeof(Nullable<int>), false, false, null),
              PropertyDescriptor.Create("Composer", GetType().InvokeMember("Composer", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetComposer(value as String); }),
              PropertyDescriptor.Create("Comment", GetType().InvokeMember("Comment", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetComment(value as String); }),
              PropertyDescriptor.Create("Copyright", GetType().InvokeMember("Copyright", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetCopyright(value as String); }),
              PropertyDescriptor.Create("PublicationRight", GetType().InvokeMember("PublicationRight", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetPublicationRight(value as String); }),
              PropertyDescriptor.Create("File", GetType().InvokeMember("File", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetFile(value as String); }),
              PropertyDescriptor.Create("Isbn", GetType().InvokeMember("Isbn", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetIsbn(value as String); }),
              PropertyDescriptor.Create("RecordLocation", GetType().InvokeMember("RecordLocation", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetRecordLocation(value as String); }),
              PropertyDescriptor.Create("Genre", GetType().InvokeMember("Genre", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetGenre(value as String); }),
              PropertyDescriptor.Create("Isrc", GetType().InvokeMember("Isrc", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetIsrc(value as String); }),
              PropertyDescriptor.Create("Abstract", GetType().InvokeMember("Abstract", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetAbstract(value as String); }),
              PropertyDescriptor.Create("Language", GetType().InvokeMember("Language", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetLanguage(value as String); }),
              PropertyDescriptor.Create("Bibliography", GetType().InvokeMember("Bibliography", System.Reflection.BindingFlags.GetProperty, null, this, new object[] { }) as string, typeof(String), false, false, delegate(object value) { SetBibliography(value as String); })
          };
        }
    }
}
