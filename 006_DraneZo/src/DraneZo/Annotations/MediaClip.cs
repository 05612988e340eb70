/*
 * Chooses which kind of media clip wraps a dictionary by reading its type entry, which may be
 * stored as a name or as text, and builds one of two subclasses from it.
 */
namespace DraneZo.Annotations
{
    public class MediaClip
    {
        /// <summary>
        /// Dictionary that the clip object reads from, passed in unchanged by the constructor.
        /// </summary>
        internal INamedValueMap m_Parameters;

        internal MediaClip(INamedValueMap dictionary)
        {
            this.m_Parameters = dictionary;
        }

        /// <summary>
        /// Factory used instead of the constructor, so callers get the subclass that matches the
        /// dictionary's type entry.
        /// </summary>
        internal static MediaClip Create(INamedValueMap dictionary)
        {
            // A null dictionary gives null rather than an exception.
            if (dictionary == null)
                return null;
            string type = null;
            if (dictionary.ContainsKey(MessageLookup.GetString(1580566002)))
            {
                IStreamObject directObject =
                    dictionary[MessageLookup.GetString(1580566002)];
                // A name entry is read by its key and a text entry by its token. Any other kind of
                // entry leaves type null.
                if (directObject.GetYuv() != null)
                    type = directObject.GetYuv().GetKey();
                else if (directObject.GetEpg() != null)
                    type = directObject.GetEpg().ReadToken();
            }

            // Each match is checked in turn; a missing or unrecognized type reaches the throw
            // below.
            if (type == MessageLookup.GetString(1581209042))
                return new MediaClipData(dictionary);
            if (type == MessageLookup.GetString(1581209060))
                return new MediaClipSection(dictionary);
            // Throws ArgumentException when the type entry is absent or matches neither supported
            // clip type.
            throw new System.ArgumentException(MessageLookup.GetString(1581209086));
        }
    }
}
