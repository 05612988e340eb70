/*
 * Font cache over a fixed list of font data given at construction, optionally falling back to the
 * shared GlobalFontCache. Each lookup first tries its own implementation and goes to the global
 * cache only when fallback is enabled and its own fonts have no match. For fetches and name
 * lookups, a trial GetSelfFont call makes that decision before the real call. The implementation
 * is built once in the constructor and never rebuilt.
 */
using System;
using System.Collections;
using System.Drawing.Text;
using System.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering.Drawing;
using Aspose.Cells.Internal.Macros;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class IndividualFontCache : FontCacheBase
    {
        #region Override
        protected override FontCacheImplementation FontCacheImp
        {
            get
            {
                return mFontCacheImp;
            }
        }

        public override TTFont GetFont(string familyName, FontStyle style, bool isExactStyle)
        {
            TTFont rt = GetSelfFont(familyName, style, isExactStyle);
            if (rt == null && mUseGlobalFont)
            {
                rt = GlobalFontCache.Instance.GetFont(familyName, style, isExactStyle);
            }
            return rt;
        }

        [JavaThrows(false)]
        private TTFont GetSelfFont(string familyName, FontStyle style, bool isExactStyle)
        {
            // The family name is first mapped to its English name by the own implementation; any
            // exception is treated as not found and gives null.
            TTFont rt = null;
            try
            {
                rt = this.mFontCacheImp.GetFont(this.mFontCacheImp.GetEnglishFamilyName(familyName), style, isExactStyle);
            }
            catch
            {
                rt = null;
            }
            return rt;
        }

        public override TTFont FetchFont(string familyName, FontStyle style, bool isExactStyle)
        {
            // With fallback off, the own implementation answers even when it has no match;
            // otherwise a null trial lookup sends the call to the global cache.
            if (!this.mUseGlobalFont || this.GetSelfFont(familyName, style, isExactStyle) != null)
            {
                return this.mFontCacheImp.FetchFont(familyName, style, isExactStyle);
            }
            else
                return GlobalFontCache.Instance.FetchFont(familyName, style, isExactStyle);
        }

        public override GlyphsFont FetchGlyphsFont(string name, float sizeInPoints, FontStyle style)
        {
            if (!this.mUseGlobalFont || this.GetSelfFont(name, style, false) != null)
            {
                return this.FontCacheImp.FetchGlyphsFont(name, sizeInPoints, style);
            }
            else
                return GlobalFontCache.Instance.FetchGlyphsFont(name, sizeInPoints, style);
        }

        public override PrivateFontCollection GetNetPrivateFontCollection(FontData data)
        {
            // Here ownership is decided by whether this data object is in the list
            // (ArrayList.Contains uses Equals), not by a font lookup.
            if (!this.mUseGlobalFont || this.mFontDatas.Contains(data))
            {
                return this.mFontCacheImp.GetNetPrivateFontCollection(data);
            }
            else
                return GlobalFontCache.Instance.GetNetPrivateFontCollection(data);
        }

        public override TTFont FindFont(FontStyle fontstyle, int c)
        {
            // The own result is returned when non-null or when fallback is off; only a null result
            // with fallback on goes to the global cache.
            TTFont rt = this.mFontCacheImp.FindFont(fontstyle, c);
            if (!this.mUseGlobalFont || rt != null)
            {
                return rt;
            }
            else
                return GlobalFontCache.Instance.FindFont(fontstyle, c);
        }

        public override TTFont FindFont(FontStyle fontstyle, string text)
        {
            TTFont rt = this.mFontCacheImp.FindFont(fontstyle, text);
            if (!this.mUseGlobalFont || rt != null)
            {
                return rt;
            }
            else
                return GlobalFontCache.Instance.FindFont(fontstyle, text);
        }


        [JavaThrows(false)]
        public override string GetEnglishFamilyName(string originalFamilyName)
        {
            // Ownership is tested with the regular style only.
            if (!this.mUseGlobalFont || this.GetSelfFont(originalFamilyName, FontStyle.Regular, false) != null)
            {
                return this.mFontCacheImp.GetEnglishFamilyName(originalFamilyName);
            }
            else
                return GlobalFontCache.Instance.GetEnglishFamilyName(originalFamilyName);
        }
        #endregion

        #region Property
        private FontCacheImplementation mFontCacheImp;
        private bool mUseGlobalFont;

        private ArrayList mFontDatas;

        internal IndividualFontCache(FontData[] fontDatas, bool useGlobalFont)
        {
            mFontCacheImp = new FontCacheImplementationForDotNetCore(fontDatas);
            // The array is copied into a list so GetNetPrivateFontCollection can test membership.
            this.mFontDatas = new ArrayList();
            foreach (FontData fontData in fontDatas)
            {
                this.mFontDatas.Add(fontData);
            }
            this.mUseGlobalFont = useGlobalFont;
        }
        #endregion
    }
}
