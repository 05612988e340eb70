/*
 * Holds the font categories used for system-font substitution, together with a default font.
 * Unless a default font was assigned, it is looked up as Arial through FontRepository the first
 * time it is read.
 */
using DraneZo;

namespace DraneZo.Text
{
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        private SubstitutionFontCategories fontCategories;

        private Font defaultFont;

        private object syncRoot = new object();

        public SubstitutionFontCategories FontCategories
        {
            get
            {
                return fontCategories;
            }
            set
            {
                fontCategories = value;
            }
        }

        public Font DefaultFont
        {
            get
            {
                if (defaultFont == null)
                {
                    object obj = syncRoot;
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(obj, ref lockTaken);
                        // The check is repeated under the lock so that concurrent first readers
                        // resolve the font only once. The outer check skips locking once a value
                        // is set.
                        if (defaultFont == null)
                        {
                            defaultFont = FontRepository.FindFont("Arial");
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            System.Threading.Monitor.Exit(obj);
                        }
                    }
                }
                return defaultFont;
            }
            set
            {
                // Assignment bypasses the lock. Assigning null makes the next read look Arial up
                // again.
                defaultFont = value;
            }
        }

        public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
        {
            this.fontCategories = fontCategories;
        }
    }
}
