using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;
using System.Globalization;

namespace DraneZo
{
    /// <summary>
    /// This class represent document info dictionary in pdf.
    /// </summary>
    public sealed partial class DocumentInfo : Dictionary<string, string>
    {
        /// <summary>
        /// Gets or sets document's title.
        /// </summary>
        public string Title
        {
            get { return doc.GetTitle(); }
            set
            {
                doc.SetTitle(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets document's creator - the name of the application that created the document.
        /// </summary>
        public string Creator
        {
            get { return doc.GetCreator(); }
            set
            {
                isCreatorSet = true;
                doc.SetCreator(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets the name of the person who created the document.
        /// </summary>
        public string Author
        {
            get { return doc.GetAuthor(); }
            set
            {
                doc.SetAuthor(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets document's subject.
        /// </summary>
        public string Subject
        {
            get { return doc.GetSubject(); }
            set
            {
                doc.SetSubject(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets keywords associated with the document.
        /// </summary>
        public string Keywords
        {
            get { return doc.GetKeywords(); }
            set
            {
                doc.SetKeywords(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets string that represents creator of the pdf document.
        /// </summary>
        public string Producer
        {
            get { return doc.GetProducer(); }
            set
            {
                isProducerSet = true;
                doc.SetProducer(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets value representing creation date of the document.
        /// </summary>
        public DateTime CreationDate
        {
            get { return doc.GetCreationDate(); }
            set
            {
                doc.SetCreationDate(value);
                // Also overwrites the creation time zone with the local UTC offset at the moment
                // of the call, not at the given date. To use another zone, set CreationTimeZone
                // after this.
                doc.SetCreationTimeZone(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets creation time zone. 
        /// </summary>
        public TimeSpan CreationTimeZone
        {
            get { return doc.GetCreationTimeZone(); }
            set
            {
                doc.SetCreationTimeZone(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets modification time zone.
        /// </summary>
        public TimeSpan ModTimeZone
        {
            get { return doc.GetModTimeZone(); }
            set
            {
                doc.SetModTimeZone(value);
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets value representing document's modification date.
        /// </summary>
        public DateTime ModDate
        {
            get { return doc.GetModDate(); }
            set
            {
                doc.SetModDate(value);
                // Overwrites the modification time zone with the current local offset, so set
                // ModTimeZone afterwards if a different one is needed.
                doc.SetModTimeZone(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
                AdaptContainer();
            }
        }

        /// <summary>
        /// Gets or sets document's trapping.
        /// </summary>
        public string Trapped
        {
            get { return doc.GetTrapping(); }
            set
            {
                doc.SetTrapping(value);
                AdaptContainer();
            }
        }

        public void Clear()
        {
            // Keys are copied first because removing entries while enumerating info.Keys would
            // invalidate the enumeration.
            List<string> keysCopy = new List<string>(info.Keys);
            for (int i = info.Keys.Count - 1; i >= 0; i--)
                info.Remove(keysCopy[i]);
            AdaptContainer();
        }

        /// <summary>
        /// Updates items in Dictionary. This is necessary as changes may also happen in properties of DocumentInfo.
        /// </summary>
        private void AdaptContainer()
        {
            KeyValuePair<string, ResourceEntry> pair = new KeyValuePair<string, ResourceEntry>();
            // The base dictionary is only a mirror of info and is rebuilt from scratch on every
            // change. Entries written to it through a Dictionary<string, string> reference bypass
            // these hiding members and are lost on the next rebuild.
            base.Clear();

            foreach (var item in info)
            {
                pair = item;
                if (pair.Value is PdfTextValue)
                {
                    // Text values are decoded with GetText; every other kind falls back to
                    // ToString.
                    base.Add(pair.Key, (pair.Value as PdfTextValue).GetText());
                }
                else
                {
                    base.Add(pair.Key, pair.Value.ToString());
                }
            }
        }

        public new void Add(string key, string value)
        {
            // Keys carry the leading slash, as in IsPredefinedKey. The value is always stored as a
            // string entry, even for predefined keys.
            info.Add(key, new PdfStringEntry(info, value));
            AdaptContainer();
        }

        public new void Remove(string key)
        {
            info.Remove(key);
            AdaptContainer();
        }

        public new string this[string key]
        {
            get
            {
                // Stays null when the key is absent or its value is not a name, text, boolean or
                // number.
                string result = null;

                if (info.ContainsKey(key))
                {
                    if (info[key].ToName() != null)
                    {
                        result = PdfValueReader.GetName(info, key);
                    }
                    else if (info[key].ToText() != null)
                    {
                        result = PdfValueReader.GetString(info, key);
                    }
                    else if (info[key].ToBoolean() != null)
                    {
                        result = info[key].ToBoolean().GetValue() == true ? "true" : "false";
                    }
                    else if (info[key].ToNumber() != null)
                    {
                        // Invariant culture keeps '.' as the decimal separator whatever the
                        // current locale.
                        result = info[key].ToNumber().GetValue().ToString(CultureInfo.InvariantCulture);
                    }
                }
                return result;
            }
            // Assignment goes through Add, so it follows Add's rules for keys already present.
            set { Add(key, value); }
        }

        public void  ClearCustomData()
        {
            List<string> keysCopy = new List<string>(info.Keys);
            for (int i = info.Keys.Count - 1; i >= 0; i--)
                if (!IsPredefinedKey(keysCopy[i]))
                    info.Remove(keysCopy[i]);
            AdaptContainer();
        }

        /// <summary>
        /// The comparison is case-sensitive and requires the leading slash: "/Title" matches,
        /// "Title" does not.
        /// </summary>
        public static bool IsPredefinedKey(string key)
        {
            switch (key)
            {
                case "/Title":
                case "/Creator":
                case "/Author":
                case "/Subject":
                case "/Keywords":
                case "/Producer":
                case "/Trapped":
                case "/CreationDate":
                case "/ModDate":
                    return true;
                default:
                    return false;
            }
        }
    }
}
