/*
 * Keeps one shared font cache whose font list combines system font files and externally supplied
 * font data, and builds the lookup implementation lazily. An exclusive source can come from a
 * folder named in a system property at construction, or from an exclusive SetExternalFontDatas
 * call. It turns system fonts off, and later non-exclusive calls cannot undo it. Every change to
 * the sources or to UseSystemFonts clears the built implementation under a shared lock, so the
 * next FontCacheImp access rebuilds it from the current sources.
 */
using System;
using System.Collections;
using System.Drawing.Text;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering.Drawing;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class GlobalFontCache : FontCacheBase
    {
        /// <summary>
        /// Built once by the static initializer, so the folder property is read only a single time.
        /// </summary>
        private static readonly GlobalFontCache gInstance = new GlobalFontCache();

        [JavaThrows(false)]
        private GlobalFontCache()
        {
            // Any failure while reading the folder is swallowed, leaving the defaults: system
            // fonts on and no exclusive sources.
            try
            {
                FontData[] fontDatasOfExlusiveFontDir = GetFontDatasOfFontDirExc();
                if (fontDatasOfExlusiveFontDir != null)
                {
                    this.mExternalFontDatas = fontDatasOfExlusiveFontDir;
                    this.mFontCacheImp = null;
                    this.mUseSystemFonts = false;
                    this.mHasExclusiveSources = true;
                }
            }
            catch (Exception) { }
        }

        [JavaThrows(false)]
        private static FontData[] GetFontDatasOfFontDirExc()
        {
            string dir = PalSystem.GetSystemProperty("Aspose.Cells.FontDirExc");
            // A missing or blank property returns null, which keeps the non-exclusive defaults; an
            // existing but empty folder instead gives an empty array, which still makes the cache
            // exclusive with no fonts.
            if (dir == null || dir.Trim().Length == 0)
            {
                return null;
            }
            ArrayList list = new ArrayList();
            PalSystem.GetFileNamesFromFolder(dir, false, list);
            FontData[] results = new FontData[list.Count];
            int i = 0;
            foreach (string fileName in list)
            {
                results[i++] = new FileFontData(fileName);
            }
            return results;
        }

        [JavaThrows(false)]
        private void GetSystemFontDatas()
        {
            ArrayList list = PalSystem.GetSystemFontNames();
            // Each system font file name is wrapped as file-backed font data; this runs only while
            // building the implementation and only when the array is still null, so the list is
            // gathered once.
            this.mSystemFontDatas = new FontData[list.Count];
            int i = 0;
            foreach (string file in list)
            {
                this.mSystemFontDatas[i++] = new FileFontData(file);
            }
        }

        #region Override
        protected override FontCacheImplementation FontCacheImp
        {
            get
            {
                // Double-checked: the unlocked read serves the common already-built case, and the
                // second read inside the lock stops two threads from both building after a reset.
                FontCacheImplementation cache = mFontCacheImp;
                if (cache == null)
                {
                    lock (mSyncRoot)
                    {
                        cache = mFontCacheImp;
                        if (cache == null)
                        {
                            cache = CreateFontCache();
                            mFontCacheImp = cache;
                        }
                    }
                }
                return cache;
            }
        }

        [JavaThrows(false)]
        private FontCacheImplementation CreateFontCache()
        {
            // System fonts go first, then external fonts, and the combined array keeps that order;
            // with system fonts off and no external data the implementation is built from an empty
            // array.
            ArrayList sources = new ArrayList();
            if (mUseSystemFonts)
            {
                if (mSystemFontDatas == null)
                {
                    this.GetSystemFontDatas();
                }
                if (mSystemFontDatas != null)
                {
                    foreach (FontData fontData in mSystemFontDatas)
                    {
                        sources.Add(fontData);
                    }
                }
            }
            if (mExternalFontDatas != null)
            {
                foreach (FontData fontData in mExternalFontDatas)
                {
                    sources.Add(fontData);
                }
            }
            FontData[] fontDatas = new FontData[sources.Count];
            for (int i = 0; i < sources.Count; i++)
            {
                fontDatas[i] = (FontData)sources[i];
            }
            return new FontCacheImplementationForDotNetCore(fontDatas);
        }

        private FontCacheImplementation mFontCacheImp;
        #endregion

        #region Other
        internal void SetExternalFontDatas(FontData[] fontDatas, bool isExclusive)
        {
            // Ignored once sources are exclusive unless this call is exclusive too; an exclusive
            // call replaces the external data and turns system fonts off for good.
            if (!this.mHasExclusiveSources | isExclusive)
            {
                lock (this.mSyncRoot)
                {
                    this.mExternalFontDatas = fontDatas;
                    if (isExclusive)
                    {
                        this.mUseSystemFonts = false;
                        this.mHasExclusiveSources = true;
                    }
                    this.mFontCacheImp = null;
                }
            }
        }

        internal bool UseSystemFonts
        {
            get
            {
                return this.mUseSystemFonts;
            }
            set
            {
                // Nothing happens when sources are exclusive or the value is unchanged; the value
                // is compared again inside the lock before the implementation is cleared for
                // rebuilding.
                if (!(this.mHasExclusiveSources | (value == this.mUseSystemFonts)))
                {
                    lock (this.mSyncRoot)
                    {
                        if (value != this.mUseSystemFonts)
                        {
                            this.mUseSystemFonts = value;
                            this.mFontCacheImp = null;
                        }
                    }
                }
            }
        }
        #endregion

        #region Property
        private FontData[] mSystemFontDatas;
        private FontData[] mExternalFontDatas;

        private readonly object mSyncRoot = new object();
        private bool mUseSystemFonts = true;
        private bool mHasExclusiveSources = false;

        public static GlobalFontCache Instance
        {
            get
            {
                return gInstance;
            }
        }
        #endregion
    }
}
