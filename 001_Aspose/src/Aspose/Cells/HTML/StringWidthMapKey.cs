/*
 * Key for caching measured text widths: two keys are equal when font, text, bound width and
 * alignment all match. Fonts are compared with Font.Equals, and two null fonts count as equal.
 * GetHashCode adds up hashes of the same four parts. The fields are writable, so changing one
 * after the key is stored in a hash table changes its hash and the entry can no longer be found.
 */
using System;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// 此类伪hash结构，KEY值包含对应计算文本宽度的Font对象和文本字符串，VALUE值记录了文本宽度
    /// </summary>
    internal class StringWidthMapKey
    {
        internal Font Asfont;
        internal string stringValue;
        /// <summary>
        /// Stays 0, and AlignType stays at the enum's default, when the two-argument constructor is
        /// used.
        /// </summary>
        internal int BoundWith = 0;
        internal TextAlignmentType AlignType;

        internal StringWidthMapKey(Font asfont, string str)
        {
            this.Asfont = asfont;
            this.stringValue = str;
        }
        internal StringWidthMapKey(Font asfont, string str, int boundWidth, TextAlignmentType align)
        {
            this.Asfont = asfont;
            this.stringValue = str;
            this.BoundWith = boundWidth;
            this.AlignType = align;
        }

        /// <summary>
        /// 重写equals，要求传入同样是键值对
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            StringWidthMapKey k = obj as StringWidthMapKey;
            if (k == null)
            {
                return false;
            }
            // k has the static type StringWidthMapKey, so this calls the private typed overload,
            // not this method again.
            return this.Equals(k);            
        }

        private bool Equals(StringWidthMapKey s)
        {
            if (s == null)
            {
                return false;
            }
            bool flagFontEquals = false;
            if (this.Asfont == null && s.Asfont == null)
            {
                flagFontEquals = true;
            }
            else if (this.Asfont != null && s.Asfont != null && this.Asfont.Equals(s.Asfont))
            {
                flagFontEquals = true;
            }
            if (!flagFontEquals)
            {
                return false;              
            }
            
            if (string.Equals(this.stringValue, s.stringValue) &&
                this.BoundWith == s.BoundWith &&
                this.AlignType == s.AlignType)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 重写hashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int fontHash = this.GetAsfontHash();
            int strHash = this.GetStringValueHash();
            // In an unchecked context the sum wraps on overflow. Example: font hash 10, text hash
            // 20, BoundWith 100 and an alignment value of 1 give 131.
            return fontHash + strHash + this.BoundWith + (int)this.AlignType;
        }


        private int GetAsfontHash()
        {
            return this.Asfont == null ? 0 : this.Asfont.GetHashCode();
        }

        private int GetStringValueHash()
        {
            return this.stringValue == null ? 0 : this.stringValue.GetHashCode();
        }

    }
}
