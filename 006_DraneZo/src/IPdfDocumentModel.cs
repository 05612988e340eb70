/*
 * Font model built on IFontMetrics. It covers a name, a glyph table and entries, a metrics parent,
 * many integer metrics, a scale, style flags, a descriptor, raw font bytes, short size values, a
 * character set and an indexed measure. Each getter is followed by one setter of the same value
 * type.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IPdfDocumentModel : IFontMetrics
    {
        string GetName();

        /// <summary>
        /// Most getters here carry SpecialName from System.Runtime.CompilerServices, while no
        /// setter does.
        /// </summary>
        [SpecialName]
        IShapeList GetGlyphTable();

        void SetGlyphTable(IShapeList table);

        /// <summary>
        /// Returns glyph entries as an IEnumerable, separate from the IShapeList table. This getter
        /// has no SpecialName.
        /// </summary>
        IEnumerable<GlyphCollection.GlyphEntry> GetItems();

        [SpecialName]
        FontMetricsData GetMetrics();

        void SetParent(FontMetricsData parent);

        /// <summary>
        /// Every getter from here through GetGlyphCount returns an int and is followed by an int
        /// setter.
        /// </summary>
        [SpecialName]
        int GetAscent();

        void SetWidth(int value);

        [SpecialName]
        PageList GetEncoding();

        void SetBorder(PageList value);

        [SpecialName]
        OutlineTree GetCharMap();

        void SetCharMap(OutlineTree value);

        [SpecialName]
        int GetHeight();

        void SetHeight(int value);

        [SpecialName]
        int GetXHeight();

        void SetLeft(int value);

        [SpecialName]
        int GetDescent();

        void SetTop(int value);

        [SpecialName]
        int GetLineGap();

        void SetRight(int value);

        [SpecialName]
        int GetTypoAscent();

        void SetBottom(int value);

        [SpecialName]
        int GetTypoDescent();

        void SetRotation(int value);

        [SpecialName]
        int GetTypoLineGap();

        void SetTypoLineGap(int value);

        [SpecialName]
        int GetWinAscent();

        void SetWinAscent(int value);

        [SpecialName]
        int GetWinDescent();

        void SetFlags(int value);

        [SpecialName]
        int GetStemWidth();

        void SetPriority(int value);

        [SpecialName]
        int GetMaxWidth();

        void SetLevel(int value);

        [SpecialName]
        int GetMinWidth();

        void SetDepth(int value);

        [SpecialName]
        int GetBoundingTop();

        void SetCount(int value);

        [SpecialName]
        int GetBoundingBottom();

        void SetIndex(int value);

        [SpecialName]
        int GetGlyphCount();

        void SetStyle(int value);

        /// <summary>
        /// Scale is the only float getter-and-setter pair.
        /// </summary>
        [SpecialName]
        float GetScale();

        void SetScale(float value);

        /// <summary>
        /// The three boolean getters, IsFixedPitch, IsItalic and IsBold, are each followed by a
        /// bool setter.
        /// </summary>
        [SpecialName]
        bool IsFixedPitch();

        void SetIsVisible(bool value);

        /// <summary>
        /// Action and character set are the only typed pairs besides the glyph entries that lack
        /// SpecialName.
        /// </summary>
        FontAction GetAction();

        void SetAction(FontAction value);

        [SpecialName]
        bool IsItalic();

        void SetIsLocked(bool value);

        [SpecialName]
        bool IsBold();

        void SetIsBold(bool value);

        [SpecialName]
        IResourceReader GetFontDescriptor();

        void SetTextState(IResourceReader value);

        /// <summary>
        /// Font data is read and written as a whole byte array.
        /// </summary>
        [SpecialName]
        byte[] GetFontData();

        void SetData(byte[] value);

        /// <summary>
        /// The three short getters are each followed by a short setter.
        /// </summary>
        [SpecialName]
        short GetMinHeight();

        void SetMinWidth(short value);

        [SpecialName]
        short GetEmbedPermissions();

        void SetMinHeight(short value);

        [SpecialName]
        short GetMaxHeight();

        void SetMaxHeight(short value);

        FontCharacterSet GetCharacterSet();

        void SetCharacterSet(FontCharacterSet value);

        /// <summary>
        /// The only indexed member: it maps an int index to a double and has no setter.
        /// </summary>
        double GetMeasure(int index);
    }
