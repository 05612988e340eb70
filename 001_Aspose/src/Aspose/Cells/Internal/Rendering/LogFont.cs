using System;
using System.Text;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    internal class LogFont : IGdiObject
    {
        uint mHandle;

        FontStyle mFontStyle;
        int mHeight;
        int mEscapement;
        int mWeight;
        bool mItalic;
        bool mUnderline;
        bool mStrikeOut;
        string mFaceName;
        int mCharSet;

        // Initializes a new instance of the LogFont class
        internal LogFont()
        {
            // Initialize internal data
            mHeight = 0;

            mEscapement = 0;
            mWeight = 0; // FW_DONTCARE

            mFontStyle = FontStyle.Regular;
            mItalic = false;
            mUnderline = false;
            mStrikeOut = false;

            mFaceName = "Microsoft Sans Serif";
        }

        // Reads the specified reader
        internal void ReadWmf(MetafileRecordReader reader)
        {
            mHeight = reader.ReadInt16();

            reader.ReadInt16(); // width

            mEscapement = reader.ReadInt16();

            reader.ReadInt16(); // orientation

            mWeight = reader.ReadInt16();
            mItalic = reader.ReadBoolean();
            mUnderline = reader.ReadBoolean();
            mStrikeOut = reader.ReadBoolean();
            mCharSet = reader.ReadByte();
            reader.ReadByte(); // out precision
            reader.ReadByte(); // clip precision
            reader.ReadByte(); // quality
            reader.ReadByte(); // pitch and family
            mFaceName = reader.ReadString(32, Encoding).Trim();
        }

        internal void ReadEmf(MetafileEmfRecordReader reader)
        {
            mHandle = reader.ReadUInt32();

            mHeight = reader.ReadInt32();

            reader.ReadInt32(); // width

            mEscapement = reader.ReadInt32();

            reader.ReadInt32(); // orientation

            mWeight = reader.ReadInt32();
            mItalic = reader.ReadBoolean();
            mUnderline = reader.ReadBoolean();
            mStrikeOut = reader.ReadBoolean();
            mCharSet = reader.ReadByte();
            reader.ReadByte(); // out precision
            reader.ReadByte(); // clip precision
            reader.ReadByte(); // quality
            reader.ReadByte(); // pitch and family

            mFaceName = reader.ReadString(32).Trim();
            for (int i = 0; i < mFaceName.Length; i++)
            {
                if (mFaceName[i] == 0)
                {
                    mFaceName = mFaceName.Substring(0, i);
                    break;
                }
            }
        }

        // Converts a value to a glyphs font that represents the font in lfFaceName
        internal GlyphsFont ToGlyphsFont()
        {
            return GlyphsFont.FetchFont(mFaceName, ResolveFontHeight(), GetFontStyle());
        }

        // Gets the font style that the font should be created with
        internal FontStyle GetFontStyle()
        {
            if ((int)mFontStyle != 0)
                return mFontStyle;

            if (mWeight >= 700)
                mFontStyle |= FontStyle.Bold;

            if (mItalic)
                mFontStyle |= FontStyle.Italic;

            if (mUnderline)
                mFontStyle |= FontStyle.Underline;

            if (mStrikeOut)
                mFontStyle |= FontStyle.Strikeout;

            return mFontStyle;
        }

        // Resolves an imported font height to a font size
        private float ResolveFontHeight()
        {
            if (mHeight != 0)
            {
                return (float)Math.Abs(mHeight);
            }
            else
            {
                return 12; // We don't want mHeight set to 0
            }
        }

        // Gets the type of the GDI object that inherits the IGdiObject interface
        GdiObjectType IGdiObject.Type
        {
            get { return GdiObjectType.Font; }
        }

        // Gets or sets the handle of the GDI object that inherits the IGdiObject interface
        public uint Handle { get { return mHandle; } set { mHandle = value; } }

        // Gets the escapement angle in degrees
        internal float Escapement
        {
            get { return mEscapement / 10f; }
        }

        // Gets or sets the face name of the font
        internal string FaceName
        {
            get { return mFaceName; }
            set { mFaceName = value; }
        }

        // Gets the encoding that is used to process text
        internal System.Text.Encoding Encoding
        {
            get {
                int codePage = CodePage.CharSetToCodePage(CharSet, 1252);
                return System.Text.Encoding.GetEncoding(codePage);
            }
        }

        // Gets the character set
        internal int CharSet { get { return mCharSet; } }
    }
}
