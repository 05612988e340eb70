/*
 * Exposes a CFF font's top dictionary as typed properties, all backed by one FontParseState taken
 * from the font provider at construction. String entries are stored as string IDs (SIDs). Text
 * setters turn a string into an ID with CffFontUtil.GetStringId against the source CFF font. The
 * Sid setters validate an ID they are given before storing it. Getters turn a stored ID back into
 * text through the font's encoding, and report -1 as null. Numeric, matrix and bounding-box
 * entries pass straight through to state fields, and the private dictionary provider is built
 * lazily on first request.
 */
using System;

using Aspose.Font.Cff;

namespace Aspose.Font.CffDataProviders
{
    /// <summary>
    /// Only classes in this assembly can derive from it, because the sole constructor is internal.
    /// </summary>
    public abstract class TopDictDataProvider
    {
        private CffFont2 fontProvider;
        /// <summary>
        /// Cached once at construction; every property and the text setters go through this
        /// reference, so the provider handing out a different state object later would not be seen
        /// by them.
        /// </summary>
        private FontParseState topDictState;
        /// <summary>
        /// Every string getter resolves IDs through this; the as-cast leaves it null when the
        /// font's encoding is some other type.
        /// </summary>
        private Aspose.Font.Cff.CffEncoding encoding;
        /// <summary>
        /// Stays null until PrivateDictProvider finds a private dict state, then is reused on every
        /// later call.
        /// </summary>
        private PrivateDictDataProvider privateDictProvider;

        /// <summary>
        /// Reads the top dict state and the encoding once, so both must already be available on the
        /// provider when a subclass is constructed.
        /// </summary>
        internal TopDictDataProvider(CffFont2 cffFontDataProvider)
        {
            fontProvider = cffFontDataProvider;
            topDictState = cffFontDataProvider.GetTopDictState();
            encoding = fontProvider.GetFontSource().GetCffFont().Encoding as CffEncoding;
        }

        public string Version
        {
            get
            {
                // -1 marks an absent entry, so the getter returns null without asking the
                // encoding.
                if (topDictState.FirstIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.FirstIndex());
            }

            set
            {
                SetVersion(value);
            }
        }

        /// <summary>
        /// Example: SetVersion("1.0") stores whatever ID GetStringId gives for "1.0" in the first
        /// slot and returns that ID read back from the state; the property setter above discards
        /// it.
        /// </summary>
        public int SetVersion(string value)
        {
            topDictState.SetFirstIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.FirstIndex();
        }

        /// <summary>
        /// The ID is used as given rather than looked up, after validation against the CFF font; it
        /// is written through a fresh GetTopDictState call instead of the cached field.
        /// </summary>
        public void SetVersionSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetFirstIndex(sid);
        }

        /// <summary>
        /// Uses the second slot, with the same -1 to null rule as Version.
        /// </summary>
        public string Notice
        {
            get
            {
                if (topDictState.SecondIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.SecondIndex());
            }

            set
            {
                SetNotice(value);
            }
        }

        /// <summary>
        /// Returns the stored ID so a caller can reuse it, for example with SetNoticeSid on another
        /// provider of the same font.
        /// </summary>
        public int SetNotice(string value)
        {
            topDictState.SetSecondIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.SecondIndex();
        }

        public void SetNoticeSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetSecondIndex(sid);
        }

        /// <summary>
        /// Uses the third slot of the state.
        /// </summary>
        public string Copyright
        {
            get
            {
                if (topDictState.ThirdIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.ThirdIndex());
            }

            set
            {
                SetCopyright(value);
            }
        }

        public int SetCopyright(string value)
        {
            topDictState.SetThirdIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.ThirdIndex();
        }

        public void SetCopyrightSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetThirdIndex(sid);
        }

        /// <summary>
        /// Uses the fourth slot of the state.
        /// </summary>
        public string FullName
        {
            get
            {
                if (topDictState.FourthIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.FourthIndex());
            }

            set
            {
                SetFullName(value);
            }
        }

        public int SetFullName(string value)
        {
            topDictState.SetFourthIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.FourthIndex();
        }

        public void SetFullNameSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetFourthIndex(sid);
        }

        /// <summary>
        /// Uses the fifth slot of the state.
        /// </summary>
        public string FamilyName
        {
            get
            {
                if (topDictState.FifthIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.FifthIndex());
            }

            set
            {
                SetFamilyName(value);
            }
        }

        public int SetFamilyName(string value)
        {
            topDictState.SetFifthIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.FifthIndex();
        }

        public void SetFamilyNameSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetFifthIndex(sid);
        }

        /// <summary>
        /// Uses the sixth slot of the state, not the state's Weight accessors, which back
        /// PostScript below.
        /// </summary>
        public string Weight
        {
            get
            {
                if (topDictState.SixthIndex() == -1)
                    return null;

                return encoding.GetSidName(topDictState.SixthIndex());
            }

            set
            {
                SetWeight(value);
            }
        }

        public int SetWeight(string value)
        {
            topDictState.SetSixthIndex(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.SixthIndex();
        }

        public void SetWeightSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetSixthIndex(sid);
        }

        /// <summary>
        /// Stored through the state's Weight accessors, with the same -1 to null rule as the other
        /// string entries.
        /// </summary>
        public string PostScript
        {
            get
            {
                if (topDictState.Weight() == -1)
                    return null;

                return encoding.GetSidName(topDictState.Weight());
            }

            set
            {
                SetPostScript(value);
            }
        }

        public int SetPostScript(string value)
        {
            topDictState.SetWeight(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.Weight();
        }

        public void SetPostScriptSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetWeight(sid);
        }

        /// <summary>
        /// Stored through the state's Slot accessors.
        /// </summary>
        public string BaseFontName
        {
            get
            {
                if (topDictState.Slot() == -1)
                    return null;

                return encoding.GetSidName(topDictState.Slot());
            }

            set
            {
                SetBaseFontName(value);
            }
        }

        public int SetBaseFontName(string value)
        {
            topDictState.SetSlot(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.Slot();
        }

        public void SetBaseFontNameSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            fontProvider.GetTopDictState().SetSlot(sid);
        }

        /// <summary>
        /// Stored through the state's Selected accessors.
        /// </summary>
        public string FontName
        {
            get
            {
                if (topDictState.Selected() == -1)
                    return null;

                return encoding.GetSidName(topDictState.Selected());
            }

            set
            {
                SetFontName(value);
            }
        }

        public int SetFontName(string value)
        {
            topDictState.SetSelected(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), value));
            return topDictState.Selected();
        }

        /// <summary>
        /// Writes through the cached state field, unlike the other Sid setters, which fetch the
        /// state from the provider again.
        /// </summary>
        public void SetFontNameSid(int sid)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), sid);
            topDictState.SetSelected(sid);
        }

        /// <summary>
        /// A plain flag kept in the state's dirty accessors; no string lookup is involved.
        /// </summary>
        public bool IsFixedPitch
        {
            get
            {
                return topDictState.IsDirty();
            }

            set
            {
                topDictState.SetDirty(value);
            }
        }

        /// <summary>
        /// Numeric entries have no absent marker: the getter returns whatever the state holds,
        /// converted to int, and the setter stores the value without range checks.
        /// </summary>
        public int ItalicAngle
        {
            get
            {
                return (int)topDictState.Offset();
            }

            set
            {
                topDictState.SetOffset(value);
            }
        }

        public int UnderlinePosition
        {
            get
            {
                return (int)topDictState.MinBound();
            }

            set
            {
                topDictState.SetMinBound(value);
            }
        }

        public int UnderlineThickness
        {
            get
            {
                return (int)topDictState.MaxBound();
            }

            set
            {
                topDictState.SetMaxBound(value);
            }
        }

        /// <summary>
        /// Stored through the state's Revision accessors, with no conversion in either direction.
        /// </summary>
        public int PaintType
        {
            get
            {
                return topDictState.Revision();
            }

            set
            {
                topDictState.SetRevision(value);
            }
        }

        /// <summary>
        /// The matrix and, below, the bounding box are handed to and from the state with no
        /// validation or conversion here.
        /// </summary>
        public TransformationMatrix FontMatrix
        {
            get
            {
                return topDictState.Matrix();
            }

            set
            {
                topDictState.SetMatrix(value);
            }
        }

        /// <summary>
        /// Stored through the state's Stage accessors.
        /// </summary>
        public int UniqueId
        {
            get
            {
                return topDictState.Stage();
            }

            set
            {
                topDictState.SetStage(value);
            }
        }

        public FontBBox FontBBox
        {
            get
            {
                return topDictState.BoundingBox();
            }

            set
            {
                topDictState.SetBoundingBox(value);
            }
        }

        /// <summary>
        /// Stored through the state's Leading accessors.
        /// </summary>
        public int StrokeWidth
        {
            get
            {
                return topDictState.Leading();
            }

            set
            {
                topDictState.SetLeading(value);
            }
        }

        /// <summary>
        /// Stored through the state's Widths accessors; a null array is passed on as is.
        /// </summary>
        public double[] Xuid
        {
            get
            {
                return topDictState.Widths();
            }

            set
            {
                topDictState.SetWidths(value);
            }
        }

        /// <summary>
        /// Stored through the state's Checksum accessors, and the getter converts the result to
        /// int.
        /// </summary>
        public int SyntheticBase
        {
            get
            {
                return (int)topDictState.Checksum();
            }

            set
            {
                topDictState.SetChecksum(value);
            }
        }

        /// <summary>
        /// The CID entries from here down to UidBase each map one-to-one onto a pair of state
        /// accessors, with no conversion.
        /// </summary>
        public int CidFontVersion
        {
            get { return topDictState.Tag(); }
            set { topDictState.SetTag(value); }
        }

        public int CidFontRevision
        {
            get { return topDictState.Index(); }
            set { topDictState.SetIndex(value); }
        }

        public int CidFontType
        {
            get { return topDictState.Group(); }
            set { topDictState.SetGroup(value); }
        }

        public int CidCount
        {
            get { return topDictState.Version(); }
            set { topDictState.SetVersion(value); }
        }

        public int UidBase
        {
            get { return topDictState.Cursor(); }
            set { topDictState.SetCursor(value); }
        }

        /// <summary>
        /// Registry and ordering become string IDs in the Height and Left fields, while supplement
        /// is a plain number kept in Right. Example: SetRos(r, o, 3) stores the IDs GetStringId
        /// returns for r and o, plus 3.
        /// </summary>
        public void SetRos(string registry, string ordering, int supplement)
        {
            topDictState.SetHeight(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), registry));
            topDictState.SetLeft(CffFontUtil.GetStringId(fontProvider.GetFontSource().GetCffFont(), ordering));
            topDictState.SetRight(supplement);
        }

        /// <summary>
        /// Both IDs are validated against the CFF font before any of the three fields is written.
        /// </summary>
        public void SetRos(int registry, int ordering, int supplement)
        {
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), registry);
            CffFontUtil.ValidateStringId(fontProvider.GetFontSource().GetCffFont(), ordering);
            topDictState.SetHeight(registry);
            topDictState.SetLeft(ordering);
            topDictState.SetRight(supplement);
        }

        /// <summary>
        /// Maps -1 to null for registry and ordering, as the string properties do; supplement is
        /// returned as stored, even when it was never set.
        /// </summary>
        public void GetRos(out string registry, out string ordering, out int supplement)
        {
            registry = topDictState.Height() == -1 ? null : encoding.GetSidName(topDictState.Height());
            ordering = topDictState.Left() == -1 ? null : encoding.GetSidName(topDictState.Left());
            supplement = topDictState.Right();
        }

        /// <summary>
        /// Returns the raw IDs, so an absent registry or ordering comes back as -1 rather than
        /// null.
        /// </summary>
        public void GetRos(out int registrySid, out int orderingSid, out int supplement)
        {
            registrySid = topDictState.Height();
            orderingSid = topDictState.Left();
            supplement = topDictState.Right();
        }

        public PrivateDictDataProvider PrivateDictProvider
        {
            get
            {
                // A null result is not cached. While the font has no private dict state, each call
                // checks again; once it has one, the provider is created and kept for every later
                // call.
                if (privateDictProvider == null)
                {
                    if (fontProvider.GetPrivateDictState() == null)
                        return null;

                    privateDictProvider = new CffPrivateDictProvider(fontProvider);
                }

                return privateDictProvider;
            }
        }
    }
}
