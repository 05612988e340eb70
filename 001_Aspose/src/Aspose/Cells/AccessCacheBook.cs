/*
 * Holds per-workbook state for two jobs: reusable formula parse, build and calculation helpers
 * selected by cache option bits, and the bookkeeping that decides whether output gets an
 * evaluation marker. Callers set options with CacheByWorkbook or CacheByWorksheet. They then fetch
 * helpers through the Get methods, which create them lazily and keep them until a Clear call or
 * Dispose drops them, and they test the merged bits with IsCache or IsReadOnly. StartInnerProcess
 * and FinishInnerProcess must be called in pairs around nested work, and the outermost pair clears
 * the workbook's changed state unless it was already changed or the API was not licensed. The
 * static PluginLicenses bit set is shared by every instance and feeds IsMeteredEval, GetEvalFlags
 * and GetWatermark.
 */
using System;
using System.Reflection;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Record;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
    /// <summary>
    /// Stores cache settings for one workbook.
    /// </summary>
    internal class AccessCacheBook : IDisposable
    {
        [CXXRawPointerMember]
        private readonly Workbook mWorkbook;
        /// <summary>
        /// Process type recorded by the last CacheBy call; it is read only when a helper is
        /// created, to decide whether that helper is built with ExceptionForInvalid turned off.
        /// </summary>
        private CellsProcessType mCellsProcessType;
        /// <summary>
        /// Two parse helpers and two build helpers, one each for locale and non-locale formulas,
        /// plus one calculation helper for cell formulas and one for non-cell calculations; each
        /// stays null until its Get method first asks for it.
        /// </summary>
        private FormulaParseRelInfo mFormulaParseCache = null;
        private FormulaParseRelInfo mFormulaParseCacheLocale = null;
        private FormulaBuildRelInfo mFormulaBuildCache = null;
        private FormulaBuildRelInfo mFormulaBuildCacheLocale = null;
        private FormulaCalcRelInfo mFormulaCalcCacheCell = null;
        private FormulaCalcRelInfo mFormulaCalcCacheNonCell = null;

        /// <summary>
        /// mBookOptions holds only the workbook-level bits, while mCurOptions is the union of those
        /// and every worksheet's bits added since the last workbook clear; mCurOptions is what
        /// IsCache and IsReadOnly test.
        /// </summary>
        private AccessCacheOptions mBookOptions = AccessCacheOptions.None;
        private AccessCacheOptions mCurOptions = AccessCacheOptions.None;

        /// <summary>
        /// Static, so a change made through SetLicensedApi, ClearApi, ClearApis or
        /// SetVentureLicense applies to every workbook in the process; 0 means no plugin bits and
        /// -1 (API_NOMASK_FULL) means every bit is set.
        /// </summary>
        private static int PluginLicenses = 0;
        /// <summary>
        /// The low 24 bits count nested inner-process levels, and bit 24
        /// (INNERPROCESS_CHANGEDBEFORE) records that the outermost level began on a changed
        /// workbook or an unlicensed API.
        /// </summary>
        private int mProcessFlags = 0;
        /// <summary>
        /// Starts as a VentureLicense instance rather than null; SetVentureLicense can replace it,
        /// including with null, and DecodeVentureLicense reads it.
        /// </summary>
        private object mVentureLicense = new VentureLicense();
        /// <summary>
        /// Encoded marker bytes passed to DecodeString by GetWatermark and DecodeWatermark, and
        /// assigned to MapNode.Eval by GetEvalFlags.
        /// </summary>
        private readonly byte[] SolvoRixellsWatermark = new byte[] { 14, 61, 42, 39, 62, 42, 63, 34, 36, 37, 107, 4, 37, 39, 50, 101, 107, 8, 57, 46, 42, 63, 46, 47, 107, 60, 34, 63, 35, 107, 111, 48, 27, 54, 101, 107, 8, 36, 59, 50, 57, 34, 44, 35, 63, 107, 121, 123, 123, 120, 107, 102, 107, 111, 48, 18, 54, 107, 10, 56, 59, 36, 56, 46, 107, 27, 63, 50, 107, 7, 63, 47, 101 };

        /// <summary>
        /// Only stores the workbook; both option sets start as None and no helper exists until one
        /// is requested.
        /// </summary>
        internal AccessCacheBook(Workbook wb)
        {
            mWorkbook = wb;
        }
        /// <summary>
        /// Gets the book cache options.
        /// </summary>
        internal AccessCacheOptions WorkbookCacheOptions { get { return mBookOptions; } }
        /// <summary>
        /// Gets the merged current cache options.
        /// </summary>
        internal AccessCacheOptions CurrentCacheOptions { get { return mCurOptions; } }
        /// <summary>
        /// Gets the cells process type.
        /// </summary>
        internal CellsProcessType CellsProcessType { get { return mCellsProcessType; } }
        /// <summary>
        /// Sets the cache options from the options of workbook.
        /// </summary>
        /// <param name="opts">The options.</param>
        /// <param name="pt">The cells process type.</param>
        internal void CacheByWorkbook(AccessCacheOptions opts, CellsProcessType pt)
        {
            // Book options are replaced rather than merged, but the current set is OR-ed, so bits
            // from earlier worksheet calls stay active.
            mBookOptions = opts;
            mCurOptions |= opts;
            mCellsProcessType = pt;
        }
        /// <summary>
        /// Sets the cache options from the options of worksheets.
        /// </summary>
        /// <param name="opts">The options.</param>
        /// <param name="pt">The cells process type.</param>
        internal void CacheByWorksheet(AccessCacheOptions opts, CellsProcessType pt)
        {
            // Worksheet bits go only into the current set, so a later ClearCacheByWorkbook, which
            // rebuilds the current set from mBookOptions, drops them.
            mCurOptions |= opts;
            mCellsProcessType = pt;
        }
        /// <summary>
        /// Clears the merged current options from one worksheet.
        /// </summary>
        /// <param name="opts">The worksheet options.</param>
        /// <param name="clearCachedData">Indicates whether to destroy caching data of the workbook.</param>
        internal void ClearCacheByWorkbook(AccessCacheOptions opts, bool clearCachedData)
        {
            // When clearCachedData is false only the option bits change, and any helpers already
            // created stay alive for reuse.
            if (clearCachedData)
            {
                // Get-formula caching owns the build helpers and set-formula caching owns the
                // parse helpers; each is disposed and nulled so the next Get call builds a fresh
                // one.
                if (AccessCacheUtil.IsCache(opts, AccessCacheType.GetFormula))
                {
                    if (mFormulaBuildCache != null)
                    {
                        mFormulaBuildCache.Dispose();
                        mFormulaBuildCache = null;
                    }
                    if (mFormulaBuildCacheLocale != null)
                    {
                        mFormulaBuildCacheLocale.Dispose();
                        mFormulaBuildCacheLocale = null;
                    }
                }

                if (AccessCacheUtil.IsCache(opts, AccessCacheType.SetFormula))
                {
                    if (mFormulaParseCache != null)
                    {
                        mFormulaParseCache.Dispose();
                        mFormulaParseCache = null;
                    }
                    if (mFormulaParseCacheLocale != null)
                    {
                        mFormulaParseCacheLocale.Dispose();
                        mFormulaParseCacheLocale = null;
                    }
                }

                if (AccessCacheUtil.IsCache(opts, AccessCacheType.CalculateFormula))
                {
                    if (mFormulaCalcCacheCell != null)
                    {
                        mFormulaCalcCacheCell.Dispose();
                        mFormulaCalcCacheCell = null;
                    }
                }

                // Non-cell calculation caching is requested by any of the VLookupValueArray,
                // HLookupValueArray or AreaAggregate bits, as tested by
                // AccessCacheUtil.IsCacheNonCellCalc.
                if (AccessCacheUtil.IsCacheNonCellCalc(opts))
                {
                    if (mFormulaCalcCacheNonCell != null)
                    {
                        mFormulaCalcCacheNonCell.Dispose();
                        mFormulaCalcCacheNonCell = null;
                    }
                }
            }

            // The current set is reset to the remaining book bits, which discards every worksheet
            // contribution; for example, book bits A|B and current bits A|B|C cleared with B leave
            // both sets at A.
            mBookOptions &= ~opts;
            mCurOptions = mBookOptions;
        }
        /// <summary>
        /// Sets the clears current cache options from one worksheet.
        /// </summary>
        /// <param name="opts">The options.</param>
        internal void ClearCacheByWorksheet(AccessCacheOptions opts)
        {
            // A helper is kept while the workbook-level options still ask for that cache type,
            // because the book setting still relies on it.
            if (AccessCacheUtil.IsCache(opts, AccessCacheType.GetFormula)
                && !AccessCacheUtil.IsCache(mBookOptions, AccessCacheType.GetFormula))
            {
                if (mFormulaBuildCache != null)
                {
                    mFormulaBuildCache.Dispose();
                    mFormulaBuildCache = null;
                }
                if (mFormulaBuildCacheLocale != null)
                {
                    mFormulaBuildCacheLocale.Dispose();
                    mFormulaBuildCacheLocale = null;
                }
            }

            if (AccessCacheUtil.IsCache(opts, AccessCacheType.SetFormula)
                && !AccessCacheUtil.IsCache(mBookOptions, AccessCacheType.SetFormula))
            {
                if (mFormulaParseCache != null)
                {
                    mFormulaParseCache.Dispose();
                    mFormulaParseCache = null;
                }
                if (mFormulaParseCacheLocale != null)
                {
                    mFormulaParseCacheLocale.Dispose();
                    mFormulaParseCacheLocale = null;
                }
            }

            if (AccessCacheUtil.IsCache(opts, AccessCacheType.CalculateFormula)
                && !AccessCacheUtil.IsCache(mBookOptions, AccessCacheType.CalculateFormula))
            {
                if (mFormulaCalcCacheCell != null)
                {
                    mFormulaCalcCacheCell.Dispose();
                    mFormulaCalcCacheCell = null;
                }
            }

            if (AccessCacheUtil.IsCacheNonCellCalc(opts)
                && !AccessCacheUtil.IsCacheNonCellCalc(mBookOptions))
            {
                if (mFormulaCalcCacheNonCell != null)
                {
                    mFormulaCalcCacheNonCell.Dispose();
                    mFormulaCalcCacheNonCell = null;
                }
            }

            // Unlike the workbook clear, this only removes the given bits from the current set and
            // leaves mBookOptions unchanged.
            mCurOptions &= ~opts;
        }
        /// <summary>
        /// Indicates whether the specified information is cache.
        /// </summary>
        /// <param name="relInfo">The information.</param>
        internal bool IsCached(FormulaBuildRelInfo relInfo)
        {
            // Reference comparison, so it is true only for the exact instances this book handed
            // out.
            return relInfo == mFormulaBuildCache || relInfo == mFormulaBuildCacheLocale;
        }
        /// <summary>
        /// Indicates whether the specified information is cache.
        /// </summary>
        /// <param name="relInfo">The information.</param>
        internal bool IsCached(FormulaParseRelInfo relInfo)
        {
            return relInfo == mFormulaParseCache || relInfo == mFormulaParseCacheLocale;
        }
        /// <summary>
        /// Indicates whether the specified information is cache.
        /// </summary>
        /// <param name="relInfo">The information.</param>
        internal bool IsCached(FormulaCalcRelInfo relInfo)
        {
            // Besides identity, a helper also counts as cached when it shares the Cache object of
            // either stored calculation helper.
            if (relInfo == mFormulaCalcCacheCell || relInfo == mFormulaCalcCacheNonCell)
            {
                return true;
            }
            else if (mFormulaCalcCacheCell != null && relInfo.Cache == mFormulaCalcCacheCell.Cache)
            {
                return true;
            }
            else if (mFormulaCalcCacheNonCell != null && relInfo.Cache == mFormulaCalcCacheNonCell.Cache)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lazily creates the build helper for the given locale flag, then returns that same
        /// instance until a clear disposes it.
        /// </summary>
        internal FormulaBuildRelInfo GetFormulaBuildRelInfo(bool locale)
        {
            if (locale)
            {
                if (mFormulaBuildCacheLocale == null)
                {
                    mFormulaBuildCacheLocale = new FormulaBuildRelInfo(mWorkbook, mCellsProcessType, true);
                    // Checked only when the helper is created, so a helper made while loading
                    // keeps ExceptionForInvalid false even after the process type changes.
                    if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                    {
                        // In reading/saving file, needs build formula even the formula is invalid
                        mFormulaBuildCacheLocale.ExceptionForInvalid = false;
                    }
                }
                return mFormulaBuildCacheLocale; 
            }
            else
            {
                if (mFormulaBuildCache == null)
                {
                    mFormulaBuildCache = new FormulaBuildRelInfo(mWorkbook, mCellsProcessType, false);
                    if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                    {
                        // In reading/saving file, needs build formula even the formula is invalid
                        mFormulaBuildCache.ExceptionForInvalid = false;
                    }
                }
                return mFormulaBuildCache;
            }
        }
        /// <summary>
        /// Same lazy pattern as GetFormulaBuildRelInfo but for parse helpers, and again the
        /// load/save check applies only at creation.
        /// </summary>
        internal FormulaParseRelInfo GetFormulaParseRelInfo(bool locale)
        {
            if (locale)
            {
                if (mFormulaParseCacheLocale == null)
                {
                    mFormulaParseCacheLocale = new FormulaParseRelInfo(mWorkbook, mCellsProcessType, true);
                    if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                    {
                        // In reading/saving file, needs build formula even the formula is invalid
                        mFormulaParseCacheLocale.ExceptionForInvalid = false;
                    }
                }
                return mFormulaParseCacheLocale;
            }
            else
            {
                if (mFormulaParseCache == null)
                {
                    mFormulaParseCache = new FormulaParseRelInfo(mWorkbook, mCellsProcessType, false);
                    if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                    {
                        // In reading/saving file, needs build formula even the formula is invalid
                        mFormulaParseCache.ExceptionForInvalid = false;
                    }
                }
                return mFormulaParseCache;
            }
        }

        /// <summary>
        /// There are three outcomes. With no helper yet, one is created. An existing helper whose
        /// cached options cannot take the new copts, because CopyMutableInCache returns false, is
        /// disposed and rebuilt. Otherwise the helper is reused after BeforeCalculation prepares
        /// its cache.
        /// </summary>
        internal FormulaCalcRelInfo GetCellFormulaCalcRelInfo(CalculationOptions copts)
        {
            if (mFormulaCalcCacheCell == null)
            {
                mFormulaCalcCacheCell = new FormulaCalcRelInfo(mWorkbook, FormulaProcessType.CalcWorkbook, copts);
                if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                {
                    // In reading/saving file, needs build formula even the formula is invalid
                    mFormulaCalcCacheCell.ExceptionForInvalid = false;
                }
            }
            else if (!mFormulaCalcCacheCell.Cache.CalcOptions.CopyMutableInCache(copts))
            {
                // The old helper is disposed before the field is overwritten, so its resources are
                // released rather than left with nothing referring to them.
                mFormulaCalcCacheCell.Dispose();
                mFormulaCalcCacheCell = new FormulaCalcRelInfo(mWorkbook, FormulaProcessType.CalcWorkbook, copts);
                if (mCellsProcessType == CellsProcessType.Saving || mCellsProcessType == CellsProcessType.Loading)
                {
                    // In reading/saving file, needs build formula even the formula is invalid
                    mFormulaCalcCacheCell.ExceptionForInvalid = false;
                }
            }
            else
            {
                mFormulaCalcCacheCell.Cache.BeforeCalculation();
            }
            return mFormulaCalcCacheCell;
        }

        internal bool CacheNonCellFormulaCalculation
        {
            // True when the merged current options hold any of the non-cell calculation bits.
            get { return AccessCacheUtil.IsCacheNonCellCalc(mCurOptions); }
        }
        /// <summary>
        /// Uses fixed options that ignore errors and disable recursion, and takes no caller
        /// options; unlike the cell helper, ExceptionForInvalid is left at its default here.
        /// </summary>
        internal FormulaCalcRelInfo GetNonCellFormulaCalcRelInfo()
        {
            if (mFormulaCalcCacheNonCell == null)
            {
                CalculationOptions copts = new CalculationOptions();
                copts.InnerIgnoreError = true;
                copts.InnerRecursive = false;
                mFormulaCalcCacheNonCell = new FormulaCalcRelInfo(mWorkbook, FormulaProcessType.CalcWorkbook, copts);
            }
            else
            {
                mFormulaCalcCacheNonCell.Cache.BeforeCalculation();
            }
            return mFormulaCalcCacheNonCell;
        }

        /// <summary>
        /// Checks whether the model is readonly
        /// </summary>
        /// <param name="mt">The model type.</param>
        internal bool IsReadOnly(AccessModelType mt)
        {
            // Keeps only the model bits (the low 20) of mt and requires every one of them to be
            // set in the current options; for example, mt bits 0x3 against current bits 0x1 gives
            // false.
            int flags = ((int)mt & AccessCacheUtil.MASK_MODELTYPE);
            return ((int)mCurOptions & flags) == flags;
        }
        /// <summary>
        /// Checks whether the process need to cache this kind of data.
        /// </summary>
        /// <param name="ct">The cache data type.</param>
        internal bool IsCache(AccessCacheType ct)
        {
            // Tests only the high 12 cache bits and succeeds if any bit of ct is present, unlike
            // IsReadOnly, which needs all of them.
            return ((int)mCurOptions & AccessCacheUtil.MASK_CACHETYPE & (int)ct) != 0;
        }
        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
            // Clears every option bit and disposes every helper; afterwards both option sets are
            // None, but the Get methods can still rebuild helpers on demand.
            ClearCacheByWorkbook(AccessCacheOptions.All, true);
        }

        /// <summary>
        /// Constants used by DecodeString: bytes outside placeholders are XOR-ed with
        /// EVAL_MARKER_MASK, and a placeholder is the four raw bytes EVAL_MARKER_DOLLAR,
        /// EVAL_MARKER_LEFTQUOTE, a kind byte (EVAL_MARKER_PRODUCT or EVAL_MARKER_YEAR), then
        /// EVAL_MARKER_RIGHTQUOTE.
        /// </summary>
        private const int EVAL_MARKER_MASK = 0x4B;
        private const byte EVAL_MARKER_DOLLAR = (byte)'o';
        private const byte EVAL_MARKER_LEFTQUOTE = (byte)'0';
        private const byte EVAL_MARKER_RIGHTQUOTE = (byte)'6';
        private const byte EVAL_MARKER_PRODUCT = 27;
        private const byte EVAL_MARKER_YEAR = 18;

        /// <summary>
        /// Bit flags returned by GetEvalFlags; they can be combined.
        /// </summary>
        internal const int EVAL_FLAG_EVAL = 1;
        internal const int EVAL_FLAG_VENTURESET = 2;

        /// <summary>
        /// Plugin feature bits used by PluginLicenses and the api arguments. Conversion bits occupy
        /// bits 0 to 10 and process bits occupy bits 16 to 20. API_NOMASK_LOAD (0) means no
        /// feature, and API_NOMASK_FULL (-1) sets every bit.
        /// </summary>
        internal const int API_NOMASK_LOAD = 0;
        internal const int API_NOMASK_FULL = -1;
        internal const int API_CONVERT_PDF = 1 << 0;
        internal const int API_CONVERT_IMAGE = 1 << 1;
        internal const int API_CONVERT_SPREADSHEET = 1 << 2;
        internal const int API_CONVERT_TEXT = 1 << 3;
        internal const int API_CONVERT_HTML = 1 << 4;
        internal const int API_CONVERT_EBOOK = 1 << 5;
        internal const int API_CONVERT_ODS = 1 << 6;
        internal const int API_CONVERT_JSON = 1 << 7;
        internal const int API_CONVERT_SLIDES = 1 << 8;
        internal const int API_CONVERT_WORDS = 1 << 9;
        internal const int API_CONVERT_NUMBERS = 1 << 10;
        internal const int API_PROCESS_MERGE = 1 << 16;
        internal const int API_PROCESS_LOCK = 1 << 17;
        internal const int API_PROCESS_UNLOCK = 1 << 18;
        internal const int API_PROCESS_SPLIT = 1 << 19;
        internal const int API_PROCESS_SIGN = 1 << 20;

        /// <summary>
        /// INNERPROCESS_LAYERMASK is 0xFFFFFF, the nesting-depth part of mProcessFlags that sits
        /// below the changed-before bit.
        /// </summary>
        private const int INNERPROCESS_CHANGEDBEFORE = 1 << 24;
        private const int INNERPROCESS_LAYERMASK = INNERPROCESS_CHANGEDBEFORE - 1;
        /// <summary>
        /// Decodes a string from the encoded data.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal String DecodeString(byte[] data)
        {
            // The output is sized for the product placeholder growing from 4 bytes to the marker's
            // length, while the year placeholder stays at 4 bytes. For example, 10 input bytes
            // with a 7-byte marker give 13 bytes of room, which is exactly enough when one product
            // placeholder is present.
            byte[] buffer = Encoding.UTF8.GetBytes(PalMiscUtil.GetEvalMarker());
            byte[] bytes = new byte[data.Length + Math.Max(buffer.Length - 4, 0)];
            int actlen = 0;

            // Each placeholder is replaced only at its first occurrence; after that, a matching
            // sequence is unmasked like any other bytes.
            bool findprod = true;
            bool findyear = true;
            for (int i = 0; i < data.Length; i++)
            {
                if (findprod)
                {
                    // The placeholder is matched on the raw, unmasked bytes, and i then skips its
                    // remaining three bytes.
                    if (data[i] == EVAL_MARKER_DOLLAR && data[i + 1] == EVAL_MARKER_LEFTQUOTE
                        && data[i + 2] == EVAL_MARKER_PRODUCT && data[i + 3] == EVAL_MARKER_RIGHTQUOTE)
                    {
                        findprod = false;
                        i += 3;
                        Array.Copy(buffer, 0, bytes, actlen, buffer.Length);
                        actlen += buffer.Length;
                        continue;
                    }
                }
                if (findyear)
                {
                    if (data[i] == EVAL_MARKER_DOLLAR && data[i + 1] == EVAL_MARKER_LEFTQUOTE
                        && data[i + 2] == EVAL_MARKER_YEAR && data[i + 3] == EVAL_MARKER_RIGHTQUOTE)
                    {
                        findyear = false;
                        i += 3;
                        // Only the first four characters are written, each cast to a byte.
                        string releaseDate = PalMiscUtil.GetReleaseDate();
                        bytes[actlen++] = (byte)releaseDate[0];
                        bytes[actlen++] = (byte)releaseDate[1];
                        bytes[actlen++] = (byte)releaseDate[2];
                        bytes[actlen++] = (byte)releaseDate[3];
                        continue;
                    }
                }
                // Every byte outside a replaced placeholder is unmasked by XOR with
                // EVAL_MARKER_MASK.
                bytes[actlen++] = (byte)(data[i] ^ EVAL_MARKER_MASK);
            }
            // A missing placeholder does not stop the decode; at most a debug note is written, and
            // only when debugging is on and no venture license object is set.
            if (findprod || findyear)
            {
                if (PalDebugUtil.DebugEnabled() && mVentureLicense == null)
                {
                    PalDebugUtil.Debug("Check the eval-marker data, some placeholders missed.");
                }
            }

            // Only the actlen bytes actually written are decoded, and the unused tail of the
            // buffer is ignored.
            String str = Encoding.UTF8.GetString(bytes, 0, actlen);
            return str;
        }
        /// <summary>
        /// Gets whether current status of workbook object is in inner process.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal bool IsInnerProcess { get { return mProcessFlags != 0; } }
        /// <summary>
        /// Gets whether the workbook was changed before its inner process.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal bool IsChangedBeforeInnerProcess { get { return (mProcessFlags & INNERPROCESS_CHANGEDBEFORE) != 0; } }
        /// <summary>
        /// Call this method before complex process that has nested parts.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal void StartInnerProcess(int api, bool isChanged)
        {
            // A nested call only adds one level, so the changed-before bit is decided once, by the
            // outermost call.
            if (mProcessFlags != 0)
            {
                mProcessFlags++;
            }
            else if(isChanged || api != 0 && (PluginLicenses & api) == 0)
            {
                // Depth 1 plus the changed-before bit, set when the caller reports a change or
                // asks for a nonzero API that PluginLicenses does not cover.
                mProcessFlags = INNERPROCESS_CHANGEDBEFORE + 1;
            }
            else
            {
                mProcessFlags = 1; // For making the processFlags as SIGN
            }
        }
        /// <summary>
        /// Works like the other overload, except the changed state is read from
        /// mWorkbook.IsChanged() instead of being passed in; its condition is the negation of the
        /// other overload's, so both give the same result.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal void StartInnerProcess(int api)
        {
            if(mProcessFlags != 0)
            {
                mProcessFlags++;
            }
            else if((api == 0 || (PluginLicenses & api) != 0) && !mWorkbook.IsChanged())
            {
                mProcessFlags = 1;  // For making the processFlags as SIGN
            }
            else
            {
                mProcessFlags = INNERPROCESS_CHANGEDBEFORE + 1;
            }
        }
        /// <summary>
        /// Call this method after the complex process finished.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal void FinishInnerProcess()
        {
            // Each call undoes one StartInnerProcess level, and an inner level returns here
            // without touching the workbook.
            mProcessFlags--;
            if((mProcessFlags & INNERPROCESS_LAYERMASK) != 0)
            {
                return;
            }

            // At the outermost level, the workbook's changed state is cleared only when the
            // process did not start on a changed workbook. For example, start, start, finish,
            // finish moves the flags through 1, 2, 1, 0 and calls ClearChanged. Starting on a
            // changed book instead gives 0x1000001, then 0x1000000, and ClearChanged is skipped.
            if((mProcessFlags & INNERPROCESS_CHANGEDBEFORE) == 0)
            {
                mWorkbook.ClearChanged();
            }
            // This also resets the changed-before bit, so the next outermost start decides it
            // afresh.
            mProcessFlags = 0;
        }

        /// <summary>
        /// True when PluginLicenses is 0 or negative, that is, with no plugin bits or with the -1
        /// full mask.
        /// </summary>
        internal bool ProcessAllowed
        {
            get
            {
                return PluginLicenses <= 0;
            }
        }
        /// <summary>
        /// Throws a license CellsException only outside any inner process, and only when a positive
        /// plugin bit set is active.
        /// </summary>
        internal void CheckPublicProcess()
        {
            if (mProcessFlags == 0 && !ProcessAllowed)
            {
                throw new CellsException(ExceptionType.License, "Currently the plugin feature does not support to manipulate data.");
            }
        }

        /// <summary>
        /// Gets whether the plugin features are licensed.
        /// </summary>
        /// <param name="api">Which plugin features to check whether it was licensed, could be combined feature flags.</param>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static bool IsLicensedApi(int api)
        {
            // API_NOMASK_FULL asks for every feature, so only an exact -1 passes. Any other
            // argument passes if it shares one bit, so a combined mask needs just one licensed
            // feature, and 0 always fails.
            if (api == API_NOMASK_FULL)
            {
                return PluginLicenses == API_NOMASK_FULL;
            }
            return (PluginLicenses & api) != 0;
        }
        /// <summary>
        /// Clears the plugin licensing features
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static void ClearApis()
        {
            PluginLicenses = 0;
        }
        /// <summary>
        /// Clears the plugin licensing feature
        /// </summary>
        /// <param name="api">Which plugin features to clear, could be combined feature flags.</param>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static void ClearApi(int api)
        {
            PluginLicenses &= ~api;
        }
        /// <summary>
        /// Sets the plugin licensing feature.
        /// </summary>
        /// <param name="api">Which plugin features to set, could be combined feature flags.</param>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static void SetLicensedApi(int api)
        {
            PluginLicenses |= api;
        }
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static bool IsSameApis(int apis)
        {
            // Exact comparison, so extra bits and missing bits both give false.
            return PluginLicenses == apis;
        }
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static bool IsLicensedFormat(FileFormatType ft)
        {
            // Formats that map to 0 always give false.
            return (PluginLicenses & FileFormatToApiId(ft)) != 0;
        }

        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal static int FileFormatToApiId(FileFormatType fft)
        {
            // Maps a file format to its plugin conversion bit; any format not listed here returns
            // 0.
            switch (fft)
            {
                case FileFormatType.Excel97To2003:
                case FileFormatType.Xlsx:
                case FileFormatType.Xlsm:
                case FileFormatType.Xltx:
                case FileFormatType.Xltm:
                case FileFormatType.Xlam:
                case FileFormatType.Xlsb:
                case FileFormatType.Excel95:
                case FileFormatType.Excel4:
                case FileFormatType.Excel3:
                case FileFormatType.Excel2:
                case FileFormatType.Xlt:
                    return API_CONVERT_SPREADSHEET;
                case FileFormatType.Html:
                case FileFormatType.MHtml:
                case FileFormatType.XHtml:
                    return API_CONVERT_HTML;
                case FileFormatType.Epub:
                case FileFormatType.Azw3:
                    return API_CONVERT_EBOOK;
                case FileFormatType.Ods:
                case FileFormatType.Odf:
                case FileFormatType.Fods:
                    return API_CONVERT_ODS;
                case FileFormatType.Csv:
                case FileFormatType.Tsv:
                case FileFormatType.Dif:
                case FileFormatType.Markdown:
                    return API_CONVERT_TEXT;
                case FileFormatType.Json:
                    return API_CONVERT_JSON;
                case FileFormatType.Tiff:
                case FileFormatType.Svg:
                case FileFormatType.Bmp:
                case FileFormatType.Emf:
                case FileFormatType.Jpg:
                case FileFormatType.Png:
                case FileFormatType.Gif:
                    return API_CONVERT_IMAGE;
            }
            return 0;
        }

        /// <summary>
        /// Decides in a fixed order whether output for apiId and toFormat counts as evaluation. The
        /// metered evaluation state wins first. Next, a full mask means not eval and an empty mask
        /// means eval. Then apiId 0 means not eval, and a workbook changed before or outside an
        /// inner process means eval. Per-feature rules decide the rest.
        /// </summary>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        private bool IsMeteredEval(int apiId, FileFormatType toFormat)
        {
            if (Zalvetor.Metered.MeteredBillingService.GetMeteredState() == Zalvetor.Metered.MeteredState.Evaluation)
            {
                return true;
            }
            if (PluginLicenses == API_NOMASK_FULL)
            {
                return false;
            }
            if (PluginLicenses == API_NOMASK_LOAD)
            {
                return true;
            }

            if (apiId == API_NOMASK_LOAD)
            {
                return false;
            }
            // mProcessFlags == 0 means no inner process is running, so the workbook's live changed
            // state is consulted; inside one, the bit captured at the outermost start is used
            // instead.
            if ((mProcessFlags & INNERPROCESS_CHANGEDBEFORE) != 0
                || mProcessFlags == 0 && mWorkbook.IsChanged())
            {
                // User saved a modified workbook
                return true;
            }
            switch (apiId)
            {
                case API_CONVERT_PDF:
                case API_CONVERT_IMAGE:
                    return (PluginLicenses & apiId) == 0;
                case API_CONVERT_TEXT:
                case API_CONVERT_HTML:
                case API_CONVERT_EBOOK:
                case API_CONVERT_ODS:
                case API_CONVERT_JSON:
                case API_CONVERT_SLIDES:
                case API_CONVERT_WORDS:
                    // A licensed target feature is enough; otherwise the source format decides.
                    // For example, if PluginLicenses holds only API_CONVERT_HTML, the book came
                    // from Html and apiId is API_CONVERT_TEXT, then origApiId is API_CONVERT_HTML,
                    // which is licensed, so the result is false; from Xlsx it would be
                    // API_CONVERT_SPREADSHEET and the result true.
                    if ((PluginLicenses & apiId) != 0)
                    {
                        return false;
                    }
                    int origApiId = FileFormatToApiId(mWorkbook.m_OrigFormat);
                    return (origApiId == API_CONVERT_SPREADSHEET || (PluginLicenses & origApiId) == 0);
                case API_PROCESS_MERGE:
                case API_PROCESS_LOCK:
                case API_PROCESS_UNLOCK:
                case API_PROCESS_SPLIT:
                case API_PROCESS_SIGN:
                    // Not licensd
                    if ((PluginLicenses & apiId) == 0)
                    {
                        return true;
                    }
                    // A licensed process feature counts as eval only when the output format
                    // differs from the source and neither format maps to a conversion bit.
                    return mWorkbook.m_OrigFormat != toFormat && FileFormatToApiId(toFormat) == 0 
                        && FileFormatToApiId(mWorkbook.m_OrigFormat) == 0;
                case API_CONVERT_SPREADSHEET:
                    int origFmtApiId = FileFormatToApiId(mWorkbook.m_OrigFormat);
                    // From a spreadsheet source, licensed spreadsheet conversion is never eval;
                    // otherwise it is eval when the format changes or no process feature bit is
                    // licensed. From any other source, the source format's own bit decides.
                    if (origFmtApiId == API_CONVERT_SPREADSHEET)
                    {
                        return (PluginLicenses & API_CONVERT_SPREADSHEET) != 0 
                            ? false 
                            : mWorkbook.m_OrigFormat != toFormat || (PluginLicenses & (API_PROCESS_MERGE | API_PROCESS_LOCK | API_PROCESS_UNLOCK | API_PROCESS_SPLIT | API_PROCESS_SIGN)) == 0;
                    }
                    return (PluginLicenses & origFmtApiId) == 0;
            }
            // Any apiId not matched above is not eval.
            return false;
        }

        /// <summary>
        /// Encodes the eval-marker in one SpreadsheetML part.
        /// </summary>
        /// <param name="apiId">Which plugin features to be used, could be combined feature flags.</param>
        /// <param name="toFormat">The output file format.</param>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal int GetEvalFlags(int apiId, FileFormatType toFormat)
        {
            // Venture state takes priority: its evaluation state sets both flags and its licensed
            // state sets only EVAL_FLAG_VENTURESET. Without a valid venture license, the general
            // license state and IsMeteredEval decide EVAL_FLAG_EVAL.
            switch (DecodeVentureLicense())
            {
                case VentureLicenseState.Evaluation:
                    return EVAL_FLAG_EVAL | EVAL_FLAG_VENTURESET;
                case VentureLicenseState.Licensed:
                    return EVAL_FLAG_VENTURESET;
                case VentureLicenseState.NoVenture:
                default:
                    // Assigned on every call that reaches this branch, before the license check.
                    // IsMeteredEval is consulted only when the license state is Evaluation,
                    // because the OR stops at its first true operand.
                    MapNode.Eval = SolvoRixellsWatermark;
                    return LicenseCore.GetLicenseState(mWorkbook.Worksheets.currentDate) != LicenseState.Evaluation
                        || !IsMeteredEval(apiId, toFormat) 
                        ? 0 : EVAL_FLAG_EVAL;
            }
        }
        /// <summary>
        /// Gets the currently eval-marker.
        /// </summary>
        /// <param name="apiId">Which plugin features to be used, could be combined feature flags.</param>
        /// <param name="toFormat">The output file format.</param>
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal String GetWatermark(int apiId, FileFormatType toFormat)
        {
            // Mirrors GetEvalFlags. A venture evaluation uses the venture's own watermark bytes,
            // falling back to SolvoRixellsWatermark when they are null or empty. A licensed
            // venture, or a result that is not evaluation, returns null.
            switch (DecodeVentureLicense())
            {
                case VentureLicenseState.Evaluation:
                    byte[] data = (byte[])((VentureLicense)mVentureLicense).Watermark;
                    return this.DecodeString(data == null || data.Length == 0 ? SolvoRixellsWatermark : data);
                case VentureLicenseState.Licensed:
                    return null;
                case VentureLicenseState.NoVenture:
                default:
                    return LicenseCore.GetLicenseState(mWorkbook.Worksheets.currentDate) != LicenseState.Evaluation
                        || !IsMeteredEval(apiId, toFormat) 
                        ? null : DecodeString(SolvoRixellsWatermark);
            }
        }

        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal VentureLicenseState DecodeVentureLicense()
        {
            // The venture state is used only when a checksum built from the license object's hash
            // code, fixed constants and RevisionsHelper.l2 equals its HashValue; a null object or
            // a mismatch yields NoVenture.
            VentureLicense lic = (VentureLicense)mVentureLicense;
            VentureLicenseState s = VentureLicenseState.NoVenture;
            if (lic != null)
            {
                long checksum = lic.GetHashCode() ^ 3631347355L ^ RevisionsHelper.l2 ^ 352221432L ^ 3791709501L;
                if (checksum == lic.HashValue)
                {
                    s = (VentureLicenseState)lic.LicenseState;
                }
            }
            return s;
        }
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal void SetVentureLicense(Object ventureLicense)
        {
            // A non-null license sets PluginLicenses to -1 for every workbook, since the field is
            // static, and resets BigNameRecord.OpenCounter; a null license leaves PluginLicenses
            // unchanged.
            mVentureLicense = ventureLicense;
            if (ventureLicense != null)
            {
                PluginLicenses = -1; // Enable all licensed files
                BigNameRecord.OpenCounter = 0;
            }
        }
        [Obfuscation(Feature = "virtualization", Exclude = false)]
        internal String DecodeWatermark()
        {
            return DecodeString(SolvoRixellsWatermark);
        }
    }
}
