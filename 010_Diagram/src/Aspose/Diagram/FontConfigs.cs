using System.Collections;
using System.Collections.Generic;

namespace Aspose.Diagram
{
    /// <summary>
    /// Provides options to reconfigure system font cache.
    /// </summary>
    public class FontConfigs
    {
        /// <summary>
        /// Custom font sources set in this instance.
        /// </summary>
        private static ArrayList fontSources = new ArrayList();
        /// <summary>
        /// Processed font sources.
        /// </summary>
        private static ArrayList processedSources = new ArrayList();
        /// <summary>
        /// Currently configured font sources.
        /// </summary>
        private static FontSourceBase[] contextFontSources = null;
        /// <summary>
        /// Currently configured font sources lock object.
        /// </summary>
        private static object contextFontSourcesLock = new object();
        /// <summary>
        /// Default font name.
        /// </summary>
        private static string m_defaultFontName = null;
        /// <summary>
        /// Font substitutes.
        /// </summary>
        private static IDictionary substitutes = DictionaryFactory.ftc();
        /// <summary>
        /// Lock object.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Private field value for <see cref="PreferSystemFontSubstitutes"/> property.
        /// </summary>
        private static bool preferSystemFontSubstitutes = false;

        /// <summary>
        /// Gets or sets default font name. 
        /// </summary>
        /// <remarks>
        /// This font name is used when font name of text element can not be resolved or such font is not found
        /// in the system. If this string is empty or null - then the default font is resolved by the rendering engine.
        /// </remarks>
        public static string DefaultFontName
        {
            get { return m_defaultFontName; }
            set
            {
                // The getter reads without the lock; the lock orders writes only against other
                // setters holding lockObject.
                lock( lockObject )
                    m_defaultFontName = value;
            }
        }

        /// <summary>
        /// Gets or sets whether system font substitutes are used in texts.
        /// </summary>
        public static bool PreferSystemFontSubstitutes
        {
            get{ return preferSystemFontSubstitutes; }
            set 
            {
                lock( lockObject )
                    preferSystemFontSubstitutes = value;
            }
        }

        /// <summary>
        /// Sets a list of substitutes for the specified original font name.
        /// </summary>
        /// <param name="originalFontName">Original font name.</param>
        /// <param name="substituteFontNames">Substitute font names list.</param>
        public static void SetFontSubstitutes(string originalFontName, string[] substituteFontNames)
        {
            lock (lockObject)
                substitutes[originalFontName] = substituteFontNames;
        }

        /// <summary>
        /// Gets a list of font substitutes for the specified original font name.
        /// </summary>
        /// <param name="originalFontName">Original font name.</param>
        /// <returns>Substitutes for the specified font or null.</returns>
        public static string[] GetFontSubstitutes(string originalFontName)
        {
            // Reads without taking lockObject. Returns null when no substitutes were set for the
            // name.
            return (string[])substitutes[originalFontName];
        }

        /// <summary>
        /// Specifies a font folder to use while loading and rendering documents. 
        /// </summary>
        /// <param name="fontFolder">The font folder.</param>
        /// <param name="recursive">Scan folders recursively.</param>
        public static void SetFontFolder(string fontFolder, bool recursive)
        {
            // Replaces every configured source with this single folder rather than adding the
            // folder to them.
            SetFontSources(new FontSourceBase[] { new FolderFontSource(fontFolder, recursive) });
        }

        /// <summary>
        /// Specifies a set of font folders to use while loading and rendering documents.
        /// </summary>
        /// <param name="fontFolders">The font folders.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        public static void SetFontFolders(string[] fontFolders, bool recursive)
        {
            // A null array throws here. An empty array stores an empty source list, which leaves
            // only system fonts in use.
            FontSourceBase[] fontSources = new FontSourceBase[fontFolders.Length];
            for (int i = 0; i < fontSources.Length; i++)
            {
                fontSources[i] = new FolderFontSource(fontFolders[i], recursive);
            }

            SetFontSources(fontSources);
        }

        /// <summary>
        /// Configures custom font sources. 
        /// </summary>
        /// <param name="sources">Font sources. If this array is null or there are no sources, then only system fonts are used.</param>
        public static void SetFontSources(FontSourceBase[] sources)
        {
            ApplyFontSources(sources, false);
        }

        internal static void ApplyFontSources(FontSourceBase[] sources, bool requireRefresh)
        {
            // Only the reference swap is guarded; the font reload below runs outside this lock and
            // reads the sources again through GetFontSources.
            lock (contextFontSourcesLock)
                contextFontSources = sources;

            // A false flag lets the catalog skip sources that already look loaded; a true flag
            // asks it to load them again.
            SetNewFontSources(requireRefresh);
        }

        /// <summary>
        /// Gets currently configured font sources list. 
        /// </summary>
        /// <returns>List of font sources that are currently being processed.</returns>
        [ConditionalWrite(false)]
        public static FontSourceBase[] GetFontSources()
        {
            ArrayList fontSourcesList = new ArrayList();

            lock (contextFontSourcesLock)
            {
                // A null or empty configuration yields an empty array rather than null, so callers
                // can always enumerate the result.
                if (contextFontSources != null && contextFontSources.Length > 0)
                {
                    foreach( FontSourceBase s in contextFontSources )
                    {
                        // Callers receive clones, so modifying a returned source cannot change the
                        // shared configuration.
                        fontSourcesList.Add(s.Clone());
                    }
                }
            }

            FontSourceBase[] fontSources = new FontSourceBase[fontSourcesList.Count];
            
            for( int i = 0; i < fontSourcesList.Count; i++ )
            {
                fontSources[i] = (FontSourceBase)fontSourcesList[i];
            }

            return fontSources;
        }

        /// <summary>
        /// Gets list of font files based on currently set list of font sources.
        /// </summary>
        [ConditionalWrite(false)]
        internal static StreamSource[] GetAllFontFiles()
        {
            ArrayList fontInfosList = new ArrayList();

            // Works from a cloned snapshot, so a concurrent SetFontSources call does not alter the
            // list while it is being walked.
            FontSourceBase[] fontSources = GetFontSources();
            foreach( FontSourceBase fontSource in fontSources )
            {
                ArrayList fontInfos = fontSource.GetFontInfos();
                foreach( StreamSource fontInfo in fontInfos )
                {
                    // Files found by different sources are appended without removing duplicates; a
                    // file under two configured folders appears twice.
                    fontInfosList.Add(fontInfo);
                }
            }

            StreamSource[] fontInfosArray = new StreamSource[fontInfosList.Count];
            for( int i = 0; i < fontInfosList.Count; i++ )
            {
                fontInfosArray[i] = (StreamSource)fontInfosList[i];
            }

            return fontInfosArray;
        }

        /// <summary>
        /// Loads font sources based on current list of font sources to load.
        /// </summary>
        /// <param name="force">Specifies whether we need to load these sources anyway does they seem to be loaded already.</param>
        [ConditionalWrite(false)]
        private static void SetNewFontSources(bool force)
        {
            // Every call collects the font files from all sources again, so the cost grows with
            // the number and size of the configured folders.
            FontCatalog.GetInstance().SetExtraFonts(GetAllFontFiles(), force);
        }
    }
}
