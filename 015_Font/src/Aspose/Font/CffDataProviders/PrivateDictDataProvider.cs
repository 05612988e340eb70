using System;
using System.Linq;
using Aspose.Font;

namespace Aspose.Font.CffDataProviders
{
    /// <summary>
    /// Private dictionary data provider.
    /// </summary>
    public abstract class PrivateDictDataProvider
    {
        /// <summary>
        /// The font reference is kept alongside its cached private data and is not read again after
        /// construction.
        /// </summary>
        private CffFont2 privDict;
        private RenderingOptions privDictData;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can build a subclass around a
        /// given font.
        /// </summary>
        internal PrivateDictDataProvider(CffFont2 privDict)
        {
            this.privDict = privDict;
            // The private data is fetched once here and cached, so every property reads and writes
            // that same object rather than looking it up again on each access.
            this.privDictData = privDict.GetPrivateData();
        }

        #region PrivateDictData_General

        /// <summary>
        /// See the BlueValues text for more information.
        /// </summary>
        public int[] BlueValues
        {
            // The getter returns whatever array the stored data hands back, so a caller should not
            // assume a change to its elements is or is not seen by the font.
            get { return privDictData.GetPrimaryTable(); }
            // The array is passed through with no length, parity or null check here, so any such
            // rule must be enforced by the stored data or by the caller.
            set { privDictData.SetPrimaryTable(value); }
        }

        /// <summary>
        /// See the OtherBlues text for more information.
        /// </summary>
        public int[] OtherBlues
        {
            get { return privDictData.GetSecondaryTable(); }
            set { privDictData.SetSecondaryTable(value); }
        }

        /// <summary>
        /// See the FamilyBlues text for more information.
        /// </summary>
        public int[] FamilyBlues
        {
            get { return privDictData.GetTertiaryTable(); }
            set { privDictData.SetTertiaryTable(value); }
        }

        /// <summary>
        /// See the FamilyOtherBlues text for more information.
        /// </summary>
        public int[] FamilyOtherBlues
        {
            get { return privDictData.GetQuaternaryTable(); }
            set { privDictData.SetQuaternaryTable(value); }
        }

        /// <summary>
        /// Defines the maximum overshoot allowed for blue zones. 
        /// This is used to limit the amount of overshoot in the scaled font.
        /// </summary>
        public double BlueScale
        {
            // The scale is stored as a double with no range check, so values are written exactly
            // as given.
            get { return privDictData.GetScaleFactor(); }
            set { privDictData.SetScaleFactor(value); }
        }

        /// <summary>
        /// Blues zones smaller than twice the BlueValues plus or minus BlueFuzz, inclusive, will be suppressed.
        /// If the rasterizer is using pixels, this protects ascenders, descenders 
        /// and x-heights that reach exactly 5 pixels.
        /// </summary>
        public int BlueShift
        {
            // BlueShift and BlueFuzz are plain integers written straight through, so negative
            // values are not rejected here.
            get { return privDictData.GetDepthLimit(); }
            set { privDictData.SetDepthLimit(value); }
        }

        /// <summary>
        /// Points within BlueFuzz of the proper bounds are accepted as being within bounds.
        /// If the rasterizer is using pixels, this can prevent small overshoots
        /// from contributing a pixel row above or below the intended bounds
        /// There is one exception, flat zones that are suppressed are never taken as being in bounds.
        /// </summary>
        public int BlueFuzz
        {
            get { return privDictData.GetStepSize(); }
            set { privDictData.SetStepSize(value); }
        }

        /// <summary>
        /// Dominant value of stem widths.
        /// </summary>
        public int StdHW
        {
            // StdHW and StdVW map to the start and end index values of the stored data, so the two
            // are kept as separate fields and are never derived from each other.
            get { return privDictData.GetStartIndex(); }
            set { privDictData.SetStartIndex(value); }
        }

        /// <summary>
        /// Dominant value of stem heights.
        /// </summary>
        public int StdVW
        {
            get { return privDictData.GetEndIndex(); }
            set { privDictData.SetEndIndex(value); }
        }

        /// <summary>
        /// The default values of the StemSnapH array, if specified.
        /// </summary>
        public int[] StemSnapH
        {
            get { return privDictData.GetQuinaryTable(); }
            set { privDictData.SetQuinaryTable(value); }
        }

        /// <summary>
        /// The default values of the StemSnapV array, if specified.
        /// </summary>
        public int[] StemSnapV
        {
            get { return privDictData.GetSenaryTable(); }
            set { privDictData.SetSenaryTable(value); }
        }

        #endregion

        #region PrivateDictData_Obsolete

        /// <summary>
        /// If the value of ForceBold is true, then the glyphs should be drawn with a heavier weight, 
        /// for example in dot matrix printing.
        /// </summary>
        public bool ForceBold
        {
            // ForceBold is only a stored flag; this class applies no bolding itself.
            get { return privDictData.GetEnabled(); }
            set { privDictData.SetEnabled(value); }
        }

        /// <summary>
        /// Defines which group of characters the font belongs to.
        /// </summary>
        public int LanguageGroup
        {
            get { return privDictData.GetMaxCount(); }
            set { privDictData.SetMaxCount(value); }
        }

        /// <summary>
        /// Defines how much the thickening or “boldening” 
        /// the characters should have, if the language group is Japanese. 
        /// Otherwise it is ignored.
        /// </summary>
        public double ExpansionFactor
        {
            // ExpansionFactor is stored whatever LanguageGroup holds, so any rule that ignores it
            // outside one group lies with the code that reads it.
            get { return privDictData.GetTolerance(); }
            set { privDictData.SetTolerance(value); }
        }

        #endregion

        #region PrivateDictData_Rarely used

        /// <summary>
        /// If this key is present, holds a number generated by the original font 
        /// creator that can be used by a Type 1 interpreter for determining unique ID for a glyph cache.
        /// </summary>
        public int InitialRandomSeed
        {
            get { return privDictData.GetBaseLevel(); }
            set { privDictData.SetBaseLevel(value); }
        }

        /// <summary>
        /// represents the glyph width used when glyphs do not specify a width,
        /// </summary>
        public int DefaultWidthX
        {
            // DefaultWidthX and NominalWidthX are separate stored fields, and setting one never
            // changes the other.
            get { return privDictData.GetRetryCount(); }
            set { privDictData.SetRetryCount(value); }
        }

        /// <summary>
        /// represents the base value for glyph widths. 
        /// All glyph widths are interpreted relative to this value.
        /// </summary>
        public int NominalWidthX
        {
            get { return privDictData.GetPadding(); }
            set { privDictData.SetPadding(value); }
        }

        #endregion
    }
}
