/// <summary>
/// Style and metrics record for an element that extends IMetricsProvider3. Its getters carry
/// font-metric names such as ascender, descender, units per em, cap height, underline and
/// strikeout. Each getter is followed by a one-argument setter of the same type, but the names
/// often differ: GetAscender, for example, is followed by Top(int). Read the signatures rather than
/// trusting the names.
/// </summary>
internal 
    interface IElementStyle 
        :IMetricsProvider3 {
        string GetName() ;
        /// <summary>
        /// SpecialName sets the metadata flag that property accessors carry, yet these remain
        /// ordinary interface methods called by their method names.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        IElementList GetEncoding() ;
        void  Parent(IElementList  value) ;
        System.Collections.Generic.IEnumerable<bge.bgh> GetChildren() ;
        [System.Runtime.CompilerServices.SpecialName]
        wcw GetCharset() ;
        void Owner(wcw  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetGlyphCount() ;
        /// <summary>
        /// GetGlyphCount is followed by Left(int), and GetUnitsPerEm by Bottom(int); neither name
        /// matches its neighbour.
        /// </summary>
        void Left(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        AlignmentCode GetAlignment() ;
        void Alignment(AlignmentCode  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        jmn GetTable() ;
        void Decoration(jmn  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetAscender() ;
        void Top(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetDescender() ;
        void Right(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetUnitsPerEm() ;
        void Bottom(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetCapHeight() ;
        void Margin(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetXHeight() ;
        void Padding(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetStrikeoutSize() ;
        void Width(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetStrikeoutPosition() ;
        void Height(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetUnderlineSize() ;
        void MinWidth(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetUnderlinePosition() ;
        void MaxWidth(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetMinHeight() ;
        /// <summary>
        /// MinHeight and MaxHeight are the only int pairs whose getter and setter share a name.
        /// </summary>
        void MinHeight(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetMaxHeight() ;
        void MaxHeight(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetFsType() ;
        void Spacing(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetFlags() ;
        void Tabs(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetVersion() ;
        void Columns(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        int GetRevision() ;
        void Rows(int  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        float GetItalicAngle() ;
        /// <summary>
        /// GetItalicAngle is the only float getter, and Opacity(float) follows it.
        /// </summary>
        void Opacity(float  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        bool IsFixedPitch() ;
        /// <summary>
        /// IsFixedPitch is followed by IsVisible(bool), IsEmphasized by IsBold(bool), and IsBold()
        /// by IsItalic(bool), so IsBold() and IsBold(bool) are two separate members that are not
        /// adjacent.
        /// </summary>
        void IsVisible(bool  value) ;
        /// <summary>
        /// Border and Color are overloaded pairs without SpecialName, read with no argument and
        /// written with one.
        /// </summary>
        ahk Border() ;
        void Border(ahk  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        bool IsEmphasized() ;
        void IsBold(bool  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        bool IsBold() ;
        void IsItalic(bool  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        IFontSource GetPanose() ;
        void Shadow(IFontSource  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        byte[] GetChecksumData() ;
        void Data(byte[]  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        short GetSmallValue() ;
        void Weight(short  value) ;
        /// <summary>
        /// These two nullable pairs are the only setters named Set, and both accept null as a valid
        /// argument.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        System.Nullable<short> GetOptionalSmallValue() ;
        void SetOptionalSmallValue(System.Nullable<short>  value) ;
        [System.Runtime.CompilerServices.SpecialName]
        System.Nullable<short> GetOptionalValue() ;
        void SetOptionalValue(System.Nullable<short>  value) ;
        xzu Color() ;
        void Color(xzu  value) ;
        /// <summary>
        /// GetScale is the only member that takes an index; it returns a double.
        /// </summary>
        double GetScale(int  index) ;
    }
