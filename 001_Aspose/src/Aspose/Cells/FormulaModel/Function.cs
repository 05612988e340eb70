/*
 * Maps spreadsheet formula function names and numeric indexes to shared Function objects, each
 * holding a canonical name and a parameter description built by FunctionParamsUtil. A static
 * constructor fills a name-to-index table once. GetFunction(string) looks a name up there,
 * retrying after prefix removal and upper-casing, then hands the index to GetFunction(int).
 * GetFunction(int) creates each Function on first request through CreateFunction, or through
 * CreateMacro for indexes with bit 0x8000 set, and caches it under a lock so later callers get the
 * same instance. Index, BuiltIn and Volatile work back from the stored name to the table, so a
 * Function's index is only as good as its name's entry there.
 */
using System;
using System.Collections;
using System.Text;



namespace Aspose.Cells.FormulaModel
{

    /// <summary>
    /// Instances cannot change after construction, because the name and the parameter description
    /// are readonly fields set once. Instances returned by GetFunction are shared by every caller
    /// and thread, so nothing may change what they hold. CreateUnknownFunction instead builds a
    /// fresh, uncached instance on each call, except for its one special name. The protected
    /// constructor lets derived classes supply their own parameter key, which is resolved the same
    /// way as the built-in entries.
    /// </summary>
    internal class Function
    {
        #region name operations
        /// <summary>
        /// Filled only by the static constructor and read afterwards without locking by
        /// GetFunction(string), Index and TestFunctions. Keys are compared exactly, so lookups
        /// first try the caller's text and only then an upper-cased, prefix-free form. Two keys,
        /// WIDECHAR and DBCS, hold the same index. A repeated key would make Hashtable.Add throw
        /// inside the static constructor and leave the whole type unusable.
        /// </summary>
        private static readonly Hashtable m_NameToIndex = new Hashtable();//name -> index :string,int
        #endregion


        /// <summary>
        /// Lazy cache with one slot per index from 0 to 600, where a null slot means the function
        /// has not been created yet. A slot also stays null when CreateFunction has no case for
        /// that index, and creation is then retried on every request for it. The array itself is
        /// the lock object that serialises creation.
        /// </summary>
        private static readonly Function[] m_Functions = new Function[601];

        /// <summary>
        /// Cache for macro functions, keyed by the boxed int passed to GetFunction(int), so it only
        /// sees indexes of 601 or more with bit 0x8000 set. Entries are added only inside a lock on
        /// this table and only for non-null results of CreateMacro, so an index CreateMacro does
        /// not know never gets an entry.
        /// </summary>
        private static readonly Hashtable m_IndexToMacro = new Hashtable();

        /// <summary>
        /// Canonical name, used by ToString and as the key for every Index lookup. For cached
        /// functions it is the text CreateFunction passes in, which can differ from the enum
        /// member: the WIDECHAR index is built under the name DBCS.
        /// </summary>
        private readonly String m_Name;
        /// <summary>
        /// Parameter description from FunctionParamsUtil, or a FunctionParamsNone for an unknown
        /// function whose min and max were both 0. ParamProperties returns it unchanged.
        /// </summary>
        private readonly IFunctionParams m_Params;

        #region Properties
        public String Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The index is derived from the name on every read rather than stored. A function created
        /// from an index whose name has no table key therefore reports USER_DEFINED:
        /// GetFunction((int)FunctionIndex.GOTO) builds "GOTO", which has no key, and the same holds
        /// for everything CreateMacro returns. Because the lookup is exact-case,
        /// CreateUnknownFunction("sum") reports USER_DEFINED while CreateUnknownFunction("SUM")
        /// reports SUM.
        /// </summary>
        public FunctionIndex Index
        {
            get
            {
                // The Hashtable indexer returns null for a missing key instead of throwing, and
                // the check below turns that null into USER_DEFINED. Stored values are the boxed
                // FunctionIndex members added by the static constructor.
                Object idx = m_NameToIndex[m_Name];
                if (idx == null)
                {
                    return FunctionIndex.USER_DEFINED;
                }
                else
                {
                    return (FunctionIndex)idx;
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the parameter description held by this Function; TestFunctions reads its
        /// ReturnRefMode. Treat it as read-only, since the Function holding it is shared by every
        /// caller of GetFunction.
        /// </summary>
        public IFunctionParams ParamProperties
        {
            get { return m_Params; }
        }

        /// <summary>
        /// True only for a name with a table key whose index is below 384, that is 0x0100 + 0x80.
        /// An index of 383 counts as built in and 384 does not. A function created from an index
        /// but missing from the table is never built in, whatever its index, because Index goes
        /// through the name.
        /// </summary>
        public bool BuiltIn
        {
            get
            {
                // Index does a table lookup on each access, so it is read once into a local and
                // both tests below use that copy.
                FunctionIndex index = Index;
                if (index == FunctionIndex.USER_DEFINED)
                {
                    return false;
                }
                // USER_DEFINED has already returned false above, so only indexes of table-known
                // names reach this numeric comparison.
                return ((int)index < 0x0100 + 0x80); // 384
            }
        }

        /// <summary>
        /// True for exactly seven indexes: RAND, NOW, OFFSET, CELL, INDIRECT, TODAY and
        /// RANDBETWEEN. Every other index, including USER_DEFINED, gives false. The answer comes
        /// through the name lookup, so CreateUnknownFunction("RAND") also reports true, while an
        /// entry such as GOTO, which has no key, reports false.
        /// </summary>
        public bool Volatile
        {
            get
            {
                // Switching on the property re-runs the name lookup once per call; no result is
                // cached on the instance.
                switch (Index)
                {
                    case FunctionIndex.RAND:
                    case FunctionIndex.NOW:
                    case FunctionIndex.OFFSET:
                    case FunctionIndex.CELL:
                    case FunctionIndex.INDIRECT:
                    case FunctionIndex.TODAY:
                    case FunctionIndex.RANDBETWEEN:
                        return true;
                }
                return false;
            }
        }

        #region Methods
        /// <summary>
        /// Gives the canonical name, not the spelling used to find the function. Looking up
        /// "_xlfn.days" returns an instance that prints DAYS, and "dbcs" and "WIDECHAR" both return
        /// one that prints DBCS.
        /// </summary>
        public override String ToString()
        {
            return m_Name;
        }

        /// <summary>
        /// Resolves an index in three bands. Indexes 0 to 600 use the array cache filled by
        /// CreateFunction. Larger values with bit 0x8000 set use the macro table filled by
        /// CreateMacro. Anything else returns null, for example 700. Both caches use the same
        /// pattern: an unlocked read for the common hit, then a lock, a second read and only then
        /// creation, so concurrent first requests end up sharing one instance.
        /// </summary>
        public static Function GetFunction(int index)
        {
            if (index < m_Functions.Length)
            {
                // Fast path with no lock. A slot holding a Function is never overwritten, so a
                // reader that sees it non-null can return it directly; a null read just sends the
                // caller into the locked path.
                if (m_Functions[index] != null)
                {
                    return m_Functions[index];
                }
                else
                {
                    // Locking the whole array means first-time creation for any index in this band
                    // waits on creation for any other. Creation is only a constructor call, so the
                    // lock is held briefly.
                    lock (m_Functions)
                    {
                        // Re-read after taking the lock, because another thread may have filled
                        // the slot while this one waited. Returning that instance keeps one
                        // Function per index instead of replacing it with a second copy that
                        // earlier callers never see.
                        if (m_Functions[index] != null)
                        {
                            return m_Functions[index];
                        }

                        // The int is cast straight to FunctionIndex, so the slot number and the
                        // enum value are the same number. CreateFunction returns null for a value
                        // with no case, and that null is stored and returned.
                        Function f = CreateFunction((FunctionIndex)index);
                        // The slot is written only after the Function is fully constructed. The
                        // unlocked read above therefore never sees a half-built instance.
                        m_Functions[index] = f;
                        return f;
                    }
                }
            }
            else if (((int)index & 0x8000) != 0)
            {
                // Lookup by the boxed int. A missing key yields null, which leads into the locked
                // creation path.
                Function f = (Function)m_IndexToMacro[index];
                if (f != null)
                {
                    return f;
                }
                else
                {
                    // The macro table has its own lock, separate from the array, so creating a
                    // macro never waits on creating an ordinary function and the reverse.
                    lock (m_IndexToMacro)
                    {
                        // The second lookup matters beyond sharing one instance. Hashtable.Add
                        // throws on a key already present, so if two threads both missed outside
                        // the lock and both reached Add, the second would throw.
                        f = (Function)m_IndexToMacro[index];
                        if (f != null)
                        {
                            return f;
                        }
                        // CreateMacro returns null for an index it does not list. Such a result is
                        // not stored, so the same index repeats this locked lookup on every later
                        // request.
                        f = CreateMacro((FunctionIndex)index);
                        if (f != null)
                        {
                            // Add is safe here because the key was checked as absent while this
                            // lock was held.
                            m_IndexToMacro.Add(index, f);
                            return f;
                        }
                    }
                }
            }

            // Reached for indexes from 601 up without bit 0x8000, and for macro indexes
            // CreateMacro does not list.
            return null;
        }

        /// <summary>
        /// Strips one recognised prefix, matching its letters in either case, and returns any other
        /// input unchanged. The prefixes are "_xll." (5 characters), "_xlfn." (6), "_xlws." (6) and
        /// "_xlfn._xlws." (12); the last is tried before plain "_xlfn.". Examples: "_xll.MyFunc"
        /// gives "MyFunc", "_XLFN.days" gives "days", and "_xlfn._xlws.SORT" gives "SORT". The rest
        /// of the text keeps its case, and GetFunction(string) upper-cases afterwards. The name
        /// must not be null, since its Length is read first.
        /// </summary>
        public static string RemovePrefix(string name)
        {
            // A name shorter than 6 characters cannot hold a full prefix plus one character, and
            // this test also ensures positions 0 to 5 exist for the checks below. OR-ing a
            // character with 0x20 maps 'X' to 'x' and 'L' to 'l', so each letter comparison
            // ignores case without allocating a lowered copy.
            if (name.Length < 6 || name[0] != '_' || (name[1] | 0x20) != 'x' || (name[2] | 0x20) != 'l')
            {
                return name;
            }
            // A dot at position 4 can only mean the five-character "_xll." form. Any other letter
            // at position 3, as in "_xla.B", leaves the name alone rather than testing the
            // six-character forms, which need a letter at position 4.
            if (name[4] == '.')
            {
                // "_xll.F" (6 characters) gives "F". The text starting 5 characters in is kept, so
                // whatever follows the dot survives in full.
                if ((name[3] | 0x20) == 'l')
                {
                    return name.Substring(5);
                }
                else
                {
                    // The name is returned as the same string object, not a copy.
                    return name;
                }
            }
            // Every remaining form is six characters with the dot at position 5. Names such as
            // "_xlfnX" or "_xlwsDAYS" fail here and come back unchanged.
            if (name[5] != '.')
            {
                return name;
            }
            // An 'f' at position 3 followed by anything but 'n', as in "_xlfa.B", skips this block
            // and reaches the final test, which then fails on the 'f' and returns the name
            // unchanged.
            if ((name[3] | 0x20) == 'f')
            {
                if ((name[4] | 0x20) == 'n')
                {
                    // Checks for a second, "_xlws." prefix right after "_xlfn.". The length must
                    // exceed 12 so positions 6 to 11 exist and at least one character follows. A
                    // name of exactly "_xlfn._xlws." (12 characters) fails this test and the plain
                    // "_xlfn." strip below returns "_xlws.".
                    if (name.Length > 12 && name[6] == '_' && name[11] == '.' &&
                        (name[7] | 0x20) == 'x' &&
                        (name[8] | 0x20) == 'l' &&
                        (name[9] | 0x20) == 'w' &&
                        (name[10] | 0x20) == 's')
                    {
                        // Both prefixes are removed together: "_xlfn._xlws.FILTER" gives "FILTER".
                        return name.Substring(12);
                    }
                    // Only the outer "_xlfn." is dropped, so "_xlfn.DAYS" gives "DAYS" and
                    // "_xlfn.X" gives "X".
                    return name.Substring(6);
                }
            }
            // Last form, "_xlws." in either case: "_xlws.FILTER" gives "FILTER". A name like
            // "_xlab.B" passes the earlier checks and is returned whole.
            return ((name[3] | 0x20) == 'w' && (name[4] | 0x20) == 's') ? name.Substring(6) : name;
        }

        /// <summary>
        /// Same decision tree as the string overload, applied to a window of len characters
        /// starting at startPos. A caller can strip the prefix from part of a builder without first
        /// copying that part out. Every position is offset by startPos and all lengths come from
        /// len, not from the builder's own length, so the window must lie within the builder. The
        /// result is a new string even when nothing is stripped. Example: a builder holding
        /// "=_xlfn.DAYS(" with startPos 1 and len 10 returns "DAYS".
        /// </summary>
        public static string RemovePrefix(StringBuilder name, int startPos, int len)
        {
            // The window must start with '_' and then 'x' and 'l' in either case; a window under 6
            // characters comes back as its plain slice.
            if (len < 6 || name[startPos] != '_' || (name[startPos + 1] | 0x20) != 'x' || (name[startPos + 2] | 0x20) != 'l')
            {
                return name.ToString(startPos, len);
            }
            // As in the string overload, a dot at window position 4 means only the five-character
            // form can apply.
            if (name[startPos + 4] == '.')
            {
                if ((name[startPos + 3] | 0x20) == 'l')
                {
                    // The result starts 5 past startPos and is 5 shorter, so a 6-character window
                    // "_xll.F" yields "F".
                    return name.ToString(startPos + 5, len - 5);
                }
                else
                {
                    return name.ToString(startPos, len);
                }
            }
            // The dot must sit at window position 5 for the remaining six-character forms.
            if (name[startPos + 5] != '.')
            {
                return name.ToString(startPos, len);
            }
            // Window positions 3 and 4 must read "fn" in either case for the nested check;
            // otherwise control drops to the final "ws" test.
            if ((name[startPos + 3] | 0x20) == 'f')
            {
                if ((name[startPos + 4] | 0x20) == 'n')
                {
                    // Positions up to startPos + 11 are read only after len > 12 is confirmed, so
                    // these checks never look past the end of the window.
                    if (len > 12 && name[startPos + 6] == '_' && name[startPos + 11] == '.' &&
                        (name[startPos + 7] | 0x20) == 'x' &&
                        (name[startPos + 8] | 0x20) == 'l' &&
                        (name[startPos + 9] | 0x20) == 'w' &&
                        (name[startPos + 10] | 0x20) == 's')
                    {
                        // Both prefixes are removed: a 16-character window "_xlfn._xlws.SORT"
                        // yields the 4 characters "SORT".
                        return name.ToString(startPos + 12, len - 12);
                    }
                    // Only "_xlfn." is removed: the text starts 6 past startPos and is 6 shorter.
                    return name.ToString(startPos + 6, len - 6);
                }
            }
            // Handles the "_xlws." form, or returns the whole window when positions 3 and 4 are
            // neither "fn" nor "ws".
            return ((name[startPos + 3] | 0x20) == 'w' && (name[startPos + 4] | 0x20) == 's') ? name.ToString(startPos + 6, len - 6) : name.ToString(startPos, len);
        }

        /// <summary>
        /// Resolves a name in at most two table lookups. The first uses the text as given, so exact
        /// canonical names such as "SUM" or "GET.CELL" hit at once. On a miss, RemovePrefix strips
        /// a recognised prefix and the result is upper-cased; if that changed anything, the new
        /// form is looked up, so "sum", "_xlfn.days" and "_xlfn._xlws.sort" all resolve. A hit
        /// returns the cached instance from GetFunction(int), and an unknown name returns null.
        /// Underscores are not turned into dots, so "GET_CELL" is not found.
        /// </summary>
        public static Function GetFunction(String name)
        {
            // Exact-case lookup on the caller's text, the cheapest path when formulas already use
            // canonical names.
            object obj = m_NameToIndex[name];
            if (obj != null)
            {
                // The table value is cast through int so the call goes to the integer overload and
                // the function comes from the shared cache, not a new instance.
                return GetFunction((int)(FunctionIndex)obj);
            }
            // ToUpperInvariant ignores the current culture's casing rules, matching the registered
            // keys, which are plain capitals, digits and dots.
            string nameUpper = RemovePrefix(name).ToUpperInvariant();
            // Skips the second lookup when stripping and upper-casing leave the text unchanged,
            // since that exact key has already missed. "FOO" returns null after one lookup.
            if (nameUpper != name)
            {
                // Reassigning the parameter only changes the local key; the caller's string is
                // untouched.
                name = nameUpper;
                // Lookup of the normalised form, so "_XLWS.filter" becomes "FILTER" and hits.
                obj = m_NameToIndex[name];
                if (obj != null)
                {
                    return GetFunction((int)(FunctionIndex)obj);
                }
            }
            // Null tells the caller the name is not a known function. CreateUnknownFunction is the
            // separate path for building a Function for such a name.
            return null;
        }

        /// <summary>
        /// Builds a Function for a name the table does not resolve. The name is kept as given, so
        /// the result's Index, BuiltIn and Volatile depend on whether that exact text happens to be
        /// a table key.
        /// </summary>
        public static Function CreateUnknownFunction(String name)
        {
            switch (name)
            {
                case "CONCATE":
                    // "CONCATE" is the one special name. It returns the cached function at index
                    // 551 through GetFunction(int), so repeated calls share that instance and it
                    // carries CreateFunction's name for that index, not "CONCATE".
                    return GetFunction(551);

                default:
                    // Every other name gets a new, uncached instance on each call, so two calls
                    // with the same name return different objects. All of them use the parameter
                    // key "0-255-V-V-V", whatever the name.
                    return new Function(name, FunctionParamsUtil.GetFunctionParams("0-255-V-V-V"));
            }
        }

        /// <summary>
        /// Builds an uncached Function from explicit min, max, return mode and mode array. The
        /// result is never stored in either cache, so each call gives a distinct instance.
        /// </summary>
        public static Function CreateUnknownFunction(string name, int min, int max, RefMode ret, RefMode[] p)
        {
            // When min and max are both 0, the description is a FunctionParamsNone carrying only
            // ret, and p is not used at all.
            if (min == 0 && max == 0)
                return new Function(name, new FunctionParamsNone(ret));

            // The same p array is passed for both of BuildFunctionParams's array arguments, so
            // both refer to one array instance.
            return new Function(name, FunctionParamsUtil.BuildFunctionParams(min, max, ret, p, p));
        }

        /// <summary>
        /// Only stores its two arguments. Every creation path ends here, and neither value can
        /// change afterwards because both fields are readonly.
        /// </summary>
        private Function(String name, IFunctionParams paramProperties)
        {
            m_Name = name;
            m_Params = paramProperties;
        }

        /// <summary>
        /// Resolves the parameter key through FunctionParamsUtil.GetFunctionParams before
        /// delegating, so the key must be one that method accepts. Every entry in CreateFunction is
        /// built through this constructor.
        /// </summary>
        protected Function(String name, String paramsKey)
            : this(name, FunctionParamsUtil.GetFunctionParams(paramsKey))
        {
        }

        /// <summary>
        /// Runs once, before the first use of Function, and fills the name table read by
        /// GetFunction(string), Index and TestFunctions. Static field initialisers run before this
        /// body, so the table exists when the first Add executes. Each Add needs a new key, since a
        /// repeated key makes Hashtable.Add throw and the type initializer fail. Repeated values
        /// are allowed, as WIDECHAR and DBCS show. Keys must equal the names CreateFunction gives;
        /// otherwise Index on the created function reports USER_DEFINED.
        /// </summary>
        static Function()
        {
            // Insertion order has no effect on lookups, and Hashtable enumeration in TestFunctions
            // does not follow it either.
            m_NameToIndex.Add("COUNT", FunctionIndex.COUNT);
            m_NameToIndex.Add("IF", FunctionIndex.IF);
            m_NameToIndex.Add("ISNA", FunctionIndex.ISNA);
            m_NameToIndex.Add("ISERROR", FunctionIndex.ISERROR);
            m_NameToIndex.Add("SUM", FunctionIndex.SUM);
            m_NameToIndex.Add("AVERAGE", FunctionIndex.AVERAGE);
            m_NameToIndex.Add("MIN", FunctionIndex.MIN);
            m_NameToIndex.Add("MAX", FunctionIndex.MAX);
            m_NameToIndex.Add("ROW", FunctionIndex.ROW);
            m_NameToIndex.Add("COLUMN", FunctionIndex.COLUMN);
            m_NameToIndex.Add("NA", FunctionIndex.NA);
            m_NameToIndex.Add("NPV", FunctionIndex.NPV);
            m_NameToIndex.Add("STDEV", FunctionIndex.STDEV);
            m_NameToIndex.Add("DOLLAR", FunctionIndex.DOLLAR);
            m_NameToIndex.Add("FIXED", FunctionIndex.FIXED);
            m_NameToIndex.Add("SIN", FunctionIndex.SIN);
            m_NameToIndex.Add("COS", FunctionIndex.COS);
            m_NameToIndex.Add("TAN", FunctionIndex.TAN);
            m_NameToIndex.Add("ATAN", FunctionIndex.ATAN);
            m_NameToIndex.Add("PI", FunctionIndex.PI);
            m_NameToIndex.Add("SQRT", FunctionIndex.SQRT);
            m_NameToIndex.Add("EXP", FunctionIndex.EXP);
            m_NameToIndex.Add("LN", FunctionIndex.LN);
            m_NameToIndex.Add("LOG10", FunctionIndex.LOG10);
            m_NameToIndex.Add("ABS", FunctionIndex.ABS);
            m_NameToIndex.Add("INT", FunctionIndex.INT);
            m_NameToIndex.Add("SIGN", FunctionIndex.SIGN);
            m_NameToIndex.Add("ROUND", FunctionIndex.ROUND);
            m_NameToIndex.Add("LOOKUP", FunctionIndex.LOOKUP);
            m_NameToIndex.Add("INDEX", FunctionIndex.INDEX);
            m_NameToIndex.Add("REPT", FunctionIndex.REPT);
            m_NameToIndex.Add("MID", FunctionIndex.MID);
            m_NameToIndex.Add("LEN", FunctionIndex.LEN);
            m_NameToIndex.Add("VALUE", FunctionIndex.VALUE);
            // TRUE and FALSE are keys too, so GetFunction("true") returns a function rather than
            // null.
            m_NameToIndex.Add("TRUE", FunctionIndex.TRUE);
            m_NameToIndex.Add("FALSE", FunctionIndex.FALSE);
            m_NameToIndex.Add("AND", FunctionIndex.AND);
            m_NameToIndex.Add("OR", FunctionIndex.OR);
            m_NameToIndex.Add("NOT", FunctionIndex.NOT);
            m_NameToIndex.Add("MOD", FunctionIndex.MOD);
            m_NameToIndex.Add("DCOUNT", FunctionIndex.DCOUNT);
            m_NameToIndex.Add("DSUM", FunctionIndex.DSUM);
            m_NameToIndex.Add("DAVERAGE", FunctionIndex.DAVERAGE);
            m_NameToIndex.Add("DMIN", FunctionIndex.DMIN);
            m_NameToIndex.Add("DMAX", FunctionIndex.DMAX);
            m_NameToIndex.Add("DSTDEV", FunctionIndex.DSTDEV);
            m_NameToIndex.Add("VAR", FunctionIndex.VAR);
            m_NameToIndex.Add("DVAR", FunctionIndex.DVAR);
            m_NameToIndex.Add("TEXT", FunctionIndex.TEXT);
            m_NameToIndex.Add("LINEST", FunctionIndex.LINEST);
            m_NameToIndex.Add("TREND", FunctionIndex.TREND);
            m_NameToIndex.Add("LOGEST", FunctionIndex.LOGEST);
            m_NameToIndex.Add("GROWTH", FunctionIndex.GROWTH);
            m_NameToIndex.Add("PV", FunctionIndex.PV);
            m_NameToIndex.Add("FV", FunctionIndex.FV);
            m_NameToIndex.Add("NPER", FunctionIndex.NPER);
            m_NameToIndex.Add("PMT", FunctionIndex.PMT);
            m_NameToIndex.Add("RATE", FunctionIndex.RATE);
            m_NameToIndex.Add("IRR", FunctionIndex.IRR);
            m_NameToIndex.Add("RAND", FunctionIndex.RAND);
            m_NameToIndex.Add("MATCH", FunctionIndex.MATCH);
            m_NameToIndex.Add("DATE", FunctionIndex.DATE);
            m_NameToIndex.Add("TIME", FunctionIndex.TIME);
            m_NameToIndex.Add("DAY", FunctionIndex.DAY);
            m_NameToIndex.Add("MONTH", FunctionIndex.MONTH);
            m_NameToIndex.Add("YEAR", FunctionIndex.YEAR);
            m_NameToIndex.Add("WEEKDAY", FunctionIndex.WEEKDAY);
            m_NameToIndex.Add("HOUR", FunctionIndex.HOUR);
            m_NameToIndex.Add("MINUTE", FunctionIndex.MINUTE);
            m_NameToIndex.Add("SECOND", FunctionIndex.SECOND);
            m_NameToIndex.Add("NOW", FunctionIndex.NOW);
            m_NameToIndex.Add("AREAS", FunctionIndex.AREAS);
            m_NameToIndex.Add("ROWS", FunctionIndex.ROWS);
            m_NameToIndex.Add("COLUMNS", FunctionIndex.COLUMNS);
            m_NameToIndex.Add("OFFSET", FunctionIndex.OFFSET);
            m_NameToIndex.Add("SEARCH", FunctionIndex.SEARCH);
            m_NameToIndex.Add("TRANSPOSE", FunctionIndex.TRANSPOSE);
            m_NameToIndex.Add("ERROR", FunctionIndex.ERROR);
            m_NameToIndex.Add("STEP", FunctionIndex.STEP);
            m_NameToIndex.Add("TYPE", FunctionIndex.TYPE);
            m_NameToIndex.Add("CALLER", FunctionIndex.CALLER);
            m_NameToIndex.Add("DEREF", FunctionIndex.DEREF);
            // The key keeps the dot while the enum member uses an underscore. GetFunction(string)
            // never converts between the two, so only "ACTIVE.CELL", in any case, resolves here.
            m_NameToIndex.Add("ACTIVE.CELL", FunctionIndex.ACTIVE_CELL);
            m_NameToIndex.Add("SELECTION", FunctionIndex.SELECTION);
            m_NameToIndex.Add("ATAN2", FunctionIndex.ATAN2);
            m_NameToIndex.Add("ASIN", FunctionIndex.ASIN);
            m_NameToIndex.Add("ACOS", FunctionIndex.ACOS);
            m_NameToIndex.Add("CHOOSE", FunctionIndex.CHOOSE);
            m_NameToIndex.Add("HLOOKUP", FunctionIndex.HLOOKUP);
            m_NameToIndex.Add("VLOOKUP", FunctionIndex.VLOOKUP);
            m_NameToIndex.Add("ISREF", FunctionIndex.ISREF);
            m_NameToIndex.Add("LOG", FunctionIndex.LOG);
            m_NameToIndex.Add("CHAR", FunctionIndex.CHAR);
            m_NameToIndex.Add("LOWER", FunctionIndex.LOWER);
            m_NameToIndex.Add("UPPER", FunctionIndex.UPPER);
            m_NameToIndex.Add("PROPER", FunctionIndex.PROPER);
            m_NameToIndex.Add("LEFT", FunctionIndex.LEFT);
            m_NameToIndex.Add("RIGHT", FunctionIndex.RIGHT);
            m_NameToIndex.Add("EXACT", FunctionIndex.EXACT);
            m_NameToIndex.Add("TRIM", FunctionIndex.TRIM);
            m_NameToIndex.Add("REPLACE", FunctionIndex.REPLACE);
            m_NameToIndex.Add("SUBSTITUTE", FunctionIndex.SUBSTITUTE);
            m_NameToIndex.Add("CODE", FunctionIndex.CODE);
            m_NameToIndex.Add("FIND", FunctionIndex.FIND);
            m_NameToIndex.Add("CELL", FunctionIndex.CELL);
            m_NameToIndex.Add("ISERR", FunctionIndex.ISERR);
            m_NameToIndex.Add("ISTEXT", FunctionIndex.ISTEXT);
            m_NameToIndex.Add("ISNUMBER", FunctionIndex.ISNUMBER);
            m_NameToIndex.Add("ISBLANK", FunctionIndex.ISBLANK);
            // Single-letter names T and N are keys, so a one-character name can resolve.
            // RemovePrefix leaves them untouched because it ignores names under 6 characters.
            m_NameToIndex.Add("T", FunctionIndex.T);
            m_NameToIndex.Add("N", FunctionIndex.N);
            m_NameToIndex.Add("DATEVALUE", FunctionIndex.DATEVALUE);
            m_NameToIndex.Add("TIMEVALUE", FunctionIndex.TIMEVALUE);
            m_NameToIndex.Add("SLN", FunctionIndex.SLN);
            m_NameToIndex.Add("SYD", FunctionIndex.SYD);
            m_NameToIndex.Add("DDB", FunctionIndex.DDB);
            m_NameToIndex.Add("INDIRECT", FunctionIndex.INDIRECT);
            m_NameToIndex.Add("CLEAN", FunctionIndex.CLEAN);
            m_NameToIndex.Add("MDETERM", FunctionIndex.MDETERM);
            m_NameToIndex.Add("MINVERSE", FunctionIndex.MINVERSE);
            m_NameToIndex.Add("MMULT", FunctionIndex.MMULT);
            m_NameToIndex.Add("IPMT", FunctionIndex.IPMT);
            m_NameToIndex.Add("PPMT", FunctionIndex.PPMT);
            m_NameToIndex.Add("COUNTA", FunctionIndex.COUNTA);
            m_NameToIndex.Add("PRODUCT", FunctionIndex.PRODUCT);
            m_NameToIndex.Add("FACT", FunctionIndex.FACT);
            m_NameToIndex.Add("ISNONTEXT", FunctionIndex.ISNONTEXT);
            m_NameToIndex.Add("DPRODUCT", FunctionIndex.DPRODUCT);
            m_NameToIndex.Add("STDEVP", FunctionIndex.STDEVP);
            m_NameToIndex.Add("VARP", FunctionIndex.VARP);
            m_NameToIndex.Add("DSTDEVP", FunctionIndex.DSTDEVP);
            m_NameToIndex.Add("DVARP", FunctionIndex.DVARP);
            m_NameToIndex.Add("TRUNC", FunctionIndex.TRUNC);
            m_NameToIndex.Add("ISLOGICAL", FunctionIndex.ISLOGICAL);
            m_NameToIndex.Add("DCOUNTA", FunctionIndex.DCOUNTA);
            m_NameToIndex.Add("USDOLLAR", FunctionIndex.USDOLLAR);
            m_NameToIndex.Add("ROUNDUP", FunctionIndex.ROUNDUP);
            m_NameToIndex.Add("ROUNDDOWN", FunctionIndex.ROUNDDOWN);
            m_NameToIndex.Add("ASC", FunctionIndex.ASC);
            m_NameToIndex.Add("WIDECHAR", FunctionIndex.WIDECHAR);
            // DBCS and WIDECHAR are two keys for one index. CreateFunction names the shared
            // instance DBCS, and because DBCS is also a key, its Index still reads back as
            // WIDECHAR.
            m_NameToIndex.Add("DBCS", FunctionIndex.WIDECHAR);
            m_NameToIndex.Add("RANK", FunctionIndex.RANK);
            m_NameToIndex.Add("ADDRESS", FunctionIndex.ADDRESS);
            m_NameToIndex.Add("DAYS360", FunctionIndex.DAYS360);
            m_NameToIndex.Add("TODAY", FunctionIndex.TODAY);
            m_NameToIndex.Add("VDB", FunctionIndex.VDB);
            // ELSE, ELSE.IF, END.IF and FOR.CELL have keys, so their Index resolves. Other entries
            // built by CreateFunction, such as GOTO, HALT, RETURN, FOR and WHILE, have none.
            m_NameToIndex.Add("ELSE", FunctionIndex.ELSE);
            m_NameToIndex.Add("ELSE.IF", FunctionIndex.ELSE_IF);
            m_NameToIndex.Add("END.IF", FunctionIndex.END_IF);
            m_NameToIndex.Add("FOR.CELL", FunctionIndex.FOR_CELL);
            m_NameToIndex.Add("MEDIAN", FunctionIndex.MEDIAN);
            m_NameToIndex.Add("SUMPRODUCT", FunctionIndex.SUMPRODUCT);
            m_NameToIndex.Add("SINH", FunctionIndex.SINH);
            m_NameToIndex.Add("COSH", FunctionIndex.COSH);
            m_NameToIndex.Add("TANH", FunctionIndex.TANH);
            m_NameToIndex.Add("ASINH", FunctionIndex.ASINH);
            m_NameToIndex.Add("ACOSH", FunctionIndex.ACOSH);
            m_NameToIndex.Add("ATANH", FunctionIndex.ATANH);
            m_NameToIndex.Add("DGET", FunctionIndex.DGET);
            m_NameToIndex.Add("INFO", FunctionIndex.INFO);
            m_NameToIndex.Add("DB", FunctionIndex.DB);
            m_NameToIndex.Add("FREQUENCY", FunctionIndex.FREQUENCY);
            m_NameToIndex.Add("EVALUATE", FunctionIndex.EVALUATE);
            m_NameToIndex.Add("ERROR.TYPE", FunctionIndex.ERROR_TYPE);
            m_NameToIndex.Add("AVEDEV", FunctionIndex.AVEDEV);
            m_NameToIndex.Add("BETADIST", FunctionIndex.BETADIST);
            m_NameToIndex.Add("GAMMALN", FunctionIndex.GAMMALN);
            m_NameToIndex.Add("BETAINV", FunctionIndex.BETAINV);
            m_NameToIndex.Add("BINOMDIST", FunctionIndex.BINOMDIST);
            m_NameToIndex.Add("CHIDIST", FunctionIndex.CHIDIST);
            m_NameToIndex.Add("COMBIN", FunctionIndex.COMBIN);
            m_NameToIndex.Add("CONFIDENCE", FunctionIndex.CONFIDENCE);
            m_NameToIndex.Add("CRITBINOM", FunctionIndex.CRITBINOM);
            m_NameToIndex.Add("EVEN", FunctionIndex.EVEN);
            m_NameToIndex.Add("EXPONDIST", FunctionIndex.EXPONDIST);
            m_NameToIndex.Add("FDIST", FunctionIndex.FDIST);
            m_NameToIndex.Add("FINV", FunctionIndex.FINV);
            m_NameToIndex.Add("FISHER", FunctionIndex.FISHER);
            m_NameToIndex.Add("FISHERINV", FunctionIndex.FISHERINV);
            m_NameToIndex.Add("FLOOR", FunctionIndex.FLOOR);
            m_NameToIndex.Add("GAMMADIST", FunctionIndex.GAMMADIST);
            m_NameToIndex.Add("GAMMAINV", FunctionIndex.GAMMAINV);
            m_NameToIndex.Add("CEILING", FunctionIndex.CEILING);
            m_NameToIndex.Add("HYPGEOMDIST", FunctionIndex.HYPGEOMDIST);
            m_NameToIndex.Add("NEGBINOMDIST", FunctionIndex.NEGBINOMDIST);
            m_NameToIndex.Add("NORMDIST", FunctionIndex.NORMDIST);
            m_NameToIndex.Add("NORMSDIST", FunctionIndex.NORMSDIST);
            m_NameToIndex.Add("NORMINV", FunctionIndex.NORMINV);
            m_NameToIndex.Add("NORMSINV", FunctionIndex.NORMSINV);
            m_NameToIndex.Add("STANDARDIZE", FunctionIndex.STANDARDIZE);
            m_NameToIndex.Add("ODD", FunctionIndex.ODD);
            m_NameToIndex.Add("PERMUT", FunctionIndex.PERMUT);
            m_NameToIndex.Add("POISSON", FunctionIndex.POISSON);
            m_NameToIndex.Add("TDIST", FunctionIndex.TDIST);
            m_NameToIndex.Add("WEIBULL", FunctionIndex.WEIBULL);
            m_NameToIndex.Add("SUMXMY2", FunctionIndex.SUMXMY2);
            m_NameToIndex.Add("SUMX2MY2", FunctionIndex.SUMX2MY2);
            m_NameToIndex.Add("SUMX2PY2", FunctionIndex.SUMX2PY2);
            m_NameToIndex.Add("CHITEST", FunctionIndex.CHITEST);
            m_NameToIndex.Add("CORREL", FunctionIndex.CORREL);
            m_NameToIndex.Add("COVAR", FunctionIndex.COVAR);
            m_NameToIndex.Add("FORECAST", FunctionIndex.FORECAST);
            // FORECAST and FORECAST.LINEAR are separate keys with separate indexes, though
            // CreateFunction gives both the same parameter key.
            m_NameToIndex.Add("FORECAST.LINEAR", FunctionIndex.FORECAST_LINEAR);
            m_NameToIndex.Add("FORECAST.ETS", FunctionIndex.FORECAST_ETS);
            m_NameToIndex.Add("FORECAST.ETS.SEASONALITY", FunctionIndex.FORECAST_ETS_SEASONALITY);
            m_NameToIndex.Add("FORECAST.ETS.CONFINT", FunctionIndex.FORECAST_ETS_CONFINT);
            m_NameToIndex.Add("FORECAST.ETS.STAT", FunctionIndex.FORECAST_ETS_STAT);
            m_NameToIndex.Add("FTEST", FunctionIndex.FTEST);
            m_NameToIndex.Add("INTERCEPT", FunctionIndex.INTERCEPT);
            m_NameToIndex.Add("PEARSON", FunctionIndex.PEARSON);
            m_NameToIndex.Add("RSQ", FunctionIndex.RSQ);
            m_NameToIndex.Add("STEYX", FunctionIndex.STEYX);
            m_NameToIndex.Add("SLOPE", FunctionIndex.SLOPE);
            m_NameToIndex.Add("TTEST", FunctionIndex.TTEST);
            m_NameToIndex.Add("PROB", FunctionIndex.PROB);
            m_NameToIndex.Add("DEVSQ", FunctionIndex.DEVSQ);
            m_NameToIndex.Add("GEOMEAN", FunctionIndex.GEOMEAN);
            m_NameToIndex.Add("HARMEAN", FunctionIndex.HARMEAN);
            m_NameToIndex.Add("SUMSQ", FunctionIndex.SUMSQ);
            m_NameToIndex.Add("KURT", FunctionIndex.KURT);
            m_NameToIndex.Add("SKEW", FunctionIndex.SKEW);
            m_NameToIndex.Add("ZTEST", FunctionIndex.ZTEST);
            m_NameToIndex.Add("LARGE", FunctionIndex.LARGE);
            m_NameToIndex.Add("SMALL", FunctionIndex.SMALL);
            m_NameToIndex.Add("QUARTILE", FunctionIndex.QUARTILE);
            m_NameToIndex.Add("QUARTILE.INC", FunctionIndex.QUARTILE_INC);
            m_NameToIndex.Add("QUARTILE.EXC", FunctionIndex.QUARTILE_EXC);
            m_NameToIndex.Add("PERCENTILE", FunctionIndex.PERCENTILE);
            m_NameToIndex.Add("PERCENTILE.INC", FunctionIndex.PERCENTILE_INC);
            m_NameToIndex.Add("PERCENTILE.EXC", FunctionIndex.PERCENTILE_EXC);
            m_NameToIndex.Add("PERCENTRANK", FunctionIndex.PERCENTRANK);
            m_NameToIndex.Add("MODE", FunctionIndex.MODE);
            m_NameToIndex.Add("TRIMMEAN", FunctionIndex.TRIMMEAN);
            m_NameToIndex.Add("TINV", FunctionIndex.TINV);
            m_NameToIndex.Add("CONCATENATE", FunctionIndex.CONCATENATE);
            m_NameToIndex.Add("POWER", FunctionIndex.POWER);
            m_NameToIndex.Add("RADIANS", FunctionIndex.RADIANS);
            m_NameToIndex.Add("DEGREES", FunctionIndex.DEGREES);
            m_NameToIndex.Add("SUBTOTAL", FunctionIndex.SUBTOTAL);
            m_NameToIndex.Add("SUMIF", FunctionIndex.SUMIF);
            m_NameToIndex.Add("COUNTIF", FunctionIndex.COUNTIF);
            m_NameToIndex.Add("COUNTBLANK", FunctionIndex.COUNTBLANK);
            m_NameToIndex.Add("ISPMT", FunctionIndex.ISPMT);
            m_NameToIndex.Add("DATEDIF", FunctionIndex.DATEDIF);
            m_NameToIndex.Add("DATESTRING", FunctionIndex.DATESTRING);
            m_NameToIndex.Add("NUMBERSTRING", FunctionIndex.NUMBERSTRING);
            m_NameToIndex.Add("ROMAN", FunctionIndex.ROMAN);
            m_NameToIndex.Add("GETPIVOTDATA", FunctionIndex.GETPIVOTDATA);
            m_NameToIndex.Add("GET.CELL", FunctionIndex.GET_CELL);
            m_NameToIndex.Add("GET.WORKSPACE", FunctionIndex.GET_WORKSPACE);
            m_NameToIndex.Add("GET.WINDOW", FunctionIndex.GET_WINDOW);
            m_NameToIndex.Add("GET.DOCUMENT", FunctionIndex.GET_DOCUMENT);
            m_NameToIndex.Add("HYPERLINK", FunctionIndex.HYPERLINK);
            m_NameToIndex.Add("PHONETIC", FunctionIndex.PHONETIC);
            m_NameToIndex.Add("AVERAGEA", FunctionIndex.AVERAGEA);
            m_NameToIndex.Add("MAXA", FunctionIndex.MAXA);
            m_NameToIndex.Add("MINA", FunctionIndex.MINA);
            m_NameToIndex.Add("STDEVPA", FunctionIndex.STDEVPA);
            m_NameToIndex.Add("VARPA", FunctionIndex.VARPA);
            m_NameToIndex.Add("STDEVA", FunctionIndex.STDEVA);
            m_NameToIndex.Add("VARA", FunctionIndex.VARA);
            m_NameToIndex.Add("CUBEVALUE", FunctionIndex.CUBEVALUE);
            m_NameToIndex.Add("CUBERANKEDMEMBER", FunctionIndex.CUBERANKEDMEMBER);
            m_NameToIndex.Add("CUBEMEMBERPROPERTY", FunctionIndex.CUBEMEMBERPROPERTY);
            m_NameToIndex.Add("CUBEMEMBER", FunctionIndex.CUBEMEMBER);
            m_NameToIndex.Add("ISEVEN", FunctionIndex.ISEVEN);
            m_NameToIndex.Add("ISODD", FunctionIndex.ISODD);
            m_NameToIndex.Add("MROUND", FunctionIndex.MROUND);
            m_NameToIndex.Add("XIRR", FunctionIndex.XIRR);
            m_NameToIndex.Add("XNPV", FunctionIndex.XNPV);
            m_NameToIndex.Add("EDATE", FunctionIndex.EDATE);
            m_NameToIndex.Add("EOMONTH", FunctionIndex.EOMONTH);
            m_NameToIndex.Add("WORKDAY", FunctionIndex.WORKDAY);
            m_NameToIndex.Add("NETWORKDAYS", FunctionIndex.NETWORKDAYS);
            m_NameToIndex.Add("YEARFRAC", FunctionIndex.YEARFRAC);
            m_NameToIndex.Add("CONVERT", FunctionIndex.CONVERT);
            m_NameToIndex.Add("ACCRINT", FunctionIndex.ACCRINT);
            m_NameToIndex.Add("ACCRINTM", FunctionIndex.ACCRINTM);
            m_NameToIndex.Add("AMORDEGRC", FunctionIndex.AMORDEGRC);
            m_NameToIndex.Add("AMORLINC", FunctionIndex.AMORLINC);
            m_NameToIndex.Add("COUPDAYBS", FunctionIndex.COUPDAYBS);
            m_NameToIndex.Add("COUPDAYS", FunctionIndex.COUPDAYS);
            m_NameToIndex.Add("COUPDAYSNC", FunctionIndex.COUPDAYSNC);
            m_NameToIndex.Add("COUPNCD", FunctionIndex.COUPNCD);
            m_NameToIndex.Add("COUPNUM", FunctionIndex.COUPNUM);
            m_NameToIndex.Add("COUPPCD", FunctionIndex.COUPPCD);
            m_NameToIndex.Add("DISC", FunctionIndex.DISC);
            m_NameToIndex.Add("DOLLARDE", FunctionIndex.DOLLARDE);
            m_NameToIndex.Add("DOLLARFR", FunctionIndex.DOLLARFR);
            m_NameToIndex.Add("DURATION", FunctionIndex.DURATION);
            m_NameToIndex.Add("EFFECT", FunctionIndex.EFFECT);
            m_NameToIndex.Add("FVSCHEDULE", FunctionIndex.FVSCHEDULE);
            m_NameToIndex.Add("CUBEKPIMEMBER", FunctionIndex.CUBEKPIMEMBER);
            m_NameToIndex.Add("CUBESET", FunctionIndex.CUBESET);
            m_NameToIndex.Add("CUBESETCOUNT", FunctionIndex.CUBESETCOUNT);
            m_NameToIndex.Add("INTRATE", FunctionIndex.INTRATE);
            m_NameToIndex.Add("MDURATION", FunctionIndex.MDURATION);
            m_NameToIndex.Add("MIRR", FunctionIndex.MIRR);
            m_NameToIndex.Add("NOMINAL", FunctionIndex.NOMINAL);
            m_NameToIndex.Add("ODDFPRICE", FunctionIndex.ODDFPRICE);
            m_NameToIndex.Add("ODDFYIELD", FunctionIndex.ODDFYIELD);
            m_NameToIndex.Add("ODDLPRICE", FunctionIndex.ODDLPRICE);
            m_NameToIndex.Add("ODDLYIELD", FunctionIndex.ODDLYIELD);
            m_NameToIndex.Add("RANDBETWEEN", FunctionIndex.RANDBETWEEN);
            m_NameToIndex.Add("PRICE", FunctionIndex.PRICE);
            m_NameToIndex.Add("PRICEDISC", FunctionIndex.PRICEDISC);
            m_NameToIndex.Add("PRICEMAT", FunctionIndex.PRICEMAT);
            m_NameToIndex.Add("RECEIVED", FunctionIndex.RECEIVED);
            m_NameToIndex.Add("TBILLEQ", FunctionIndex.TBILLEQ);
            m_NameToIndex.Add("TBILLPRICE", FunctionIndex.TBILLPRICE);
            m_NameToIndex.Add("TBILLYIELD", FunctionIndex.TBILLYIELD);
            m_NameToIndex.Add("YIELD", FunctionIndex.YIELD);
            m_NameToIndex.Add("YIELDDISC", FunctionIndex.YIELDDISC);
            m_NameToIndex.Add("YIELDMAT", FunctionIndex.YIELDMAT);
            m_NameToIndex.Add("CUMIPMT", FunctionIndex.CUMIPMT);
            m_NameToIndex.Add("CUMPRINC", FunctionIndex.CUMPRINC);
            m_NameToIndex.Add("WEEKNUM", FunctionIndex.WEEKNUM);
            m_NameToIndex.Add("ISOWEEKNUM", FunctionIndex.ISOWEEKNUM);
            m_NameToIndex.Add("FORMULATEXT", FunctionIndex.FORMULATEXT);
            m_NameToIndex.Add("IMSUB", FunctionIndex.IMSUB);
            m_NameToIndex.Add("IMSQRT", FunctionIndex.IMSQRT);
            m_NameToIndex.Add("IMSIN", FunctionIndex.IMSIN);
            m_NameToIndex.Add("IMDIV", FunctionIndex.IMDIV);
            m_NameToIndex.Add("IMPOWER", FunctionIndex.IMPOWER);
            m_NameToIndex.Add("IMABS", FunctionIndex.IMABS);
            m_NameToIndex.Add("IMLN", FunctionIndex.IMLN);
            m_NameToIndex.Add("IMLOG2", FunctionIndex.IMLOG2);
            m_NameToIndex.Add("IMLOG10", FunctionIndex.IMLOG10);
            m_NameToIndex.Add("IMCOS", FunctionIndex.IMCOS);
            m_NameToIndex.Add("IMEXP", FunctionIndex.IMEXP);
            m_NameToIndex.Add("IMARGUMENT", FunctionIndex.IMARGUMENT);
            m_NameToIndex.Add("IMCONJUGATE", FunctionIndex.IMCONJUGATE);
            m_NameToIndex.Add("IMAGINARY", FunctionIndex.IMAGINARY);
            m_NameToIndex.Add("IMREAL", FunctionIndex.IMREAL);
            m_NameToIndex.Add("COMPLEX", FunctionIndex.COMPLEX);
            m_NameToIndex.Add("IMSUM", FunctionIndex.IMSUM);
            m_NameToIndex.Add("IMPRODUCT", FunctionIndex.IMPRODUCT);
            // HEX2BIN maps to SPECIAL_BASE_ADDINFIRST rather than a member of its own name.
            // CreateFunction builds HEX2BIN for that member, so name and index still match in both
            // directions.
            m_NameToIndex.Add("HEX2BIN", FunctionIndex.SPECIAL_BASE_ADDINFIRST);
            m_NameToIndex.Add("HEX2DEC", FunctionIndex.HEX2DEC);
            m_NameToIndex.Add("HEX2OCT", FunctionIndex.HEX2OCT);
            m_NameToIndex.Add("DEC2BIN", FunctionIndex.DEC2BIN);
            m_NameToIndex.Add("DEC2HEX", FunctionIndex.DEC2HEX);
            m_NameToIndex.Add("DEC2OCT", FunctionIndex.DEC2OCT);
            m_NameToIndex.Add("OCT2BIN", FunctionIndex.OCT2BIN);
            m_NameToIndex.Add("OCT2HEX", FunctionIndex.OCT2HEX);
            m_NameToIndex.Add("OCT2DEC", FunctionIndex.OCT2DEC);
            m_NameToIndex.Add("BIN2DEC", FunctionIndex.BIN2DEC);
            m_NameToIndex.Add("BIN2OCT", FunctionIndex.BIN2OCT);
            m_NameToIndex.Add("BIN2HEX", FunctionIndex.BIN2HEX);
            m_NameToIndex.Add("GESTEP", FunctionIndex.GESTEP);
            m_NameToIndex.Add("ERF", FunctionIndex.ERF);
            m_NameToIndex.Add("ERFC", FunctionIndex.ERFC);
            m_NameToIndex.Add("DELTA", FunctionIndex.DELTA);
            m_NameToIndex.Add("BESSELJ", FunctionIndex.BESSELJ);
            m_NameToIndex.Add("BESSELK", FunctionIndex.BESSELK);
            m_NameToIndex.Add("BESSELY", FunctionIndex.BESSELY);
            m_NameToIndex.Add("BESSELI", FunctionIndex.BESSELI);
            m_NameToIndex.Add("AVERAGEIF", FunctionIndex.AVERAGEIF);
            m_NameToIndex.Add("CHIINV", FunctionIndex.CHIINV);
            m_NameToIndex.Add("LOGINV", FunctionIndex.LOGINV);
            m_NameToIndex.Add("LOGNORMDIST", FunctionIndex.LOGNORMDIST);
            m_NameToIndex.Add("FACTDOUBLE", FunctionIndex.FACTDOUBLE);
            m_NameToIndex.Add("GCD", FunctionIndex.GCD);
            m_NameToIndex.Add("LCM", FunctionIndex.LCM);
            m_NameToIndex.Add("MULTINOMIAL", FunctionIndex.MULTINOMIAL);
            m_NameToIndex.Add("QUOTIENT", FunctionIndex.QUOTIENT);
            m_NameToIndex.Add("SERIESSUM", FunctionIndex.SERIESSUM);
            m_NameToIndex.Add("SQRTPI", FunctionIndex.SQRTPI);
            m_NameToIndex.Add("FINDB", FunctionIndex.FINDB);
            m_NameToIndex.Add("LEFTB", FunctionIndex.LEFTB);
            m_NameToIndex.Add("LENB", FunctionIndex.LENB);
            m_NameToIndex.Add("MIDB", FunctionIndex.MIDB);
            m_NameToIndex.Add("REPLACEB", FunctionIndex.REPLACEB);
            m_NameToIndex.Add("RIGHTB", FunctionIndex.RIGHTB);
            m_NameToIndex.Add("SEARCHB", FunctionIndex.SEARCHB);
            m_NameToIndex.Add("IFERROR", FunctionIndex.IFERROR);
            m_NameToIndex.Add("COUNTIFS", FunctionIndex.COUNTIFS);
            m_NameToIndex.Add("SUMIFS", FunctionIndex.SUMIFS);
            m_NameToIndex.Add("AVERAGEIFS", FunctionIndex.AVERAGEIFS);
            // DAYS likewise maps to SPECIAL_BASE_XLFN, for which CreateFunction builds DAYS. A
            // prefixed spelling such as "_xlfn.DAYS" reaches this key only through the second
            // lookup after RemovePrefix.
            m_NameToIndex.Add("DAYS", FunctionIndex.SPECIAL_BASE_XLFN);
            m_NameToIndex.Add("WORKDAY.INTL", FunctionIndex.WORKDAY_INTL);
            m_NameToIndex.Add("NETWORKDAYS.INTL", FunctionIndex.NETWORKDAYS_INTL);
            m_NameToIndex.Add("AGGREGATE", FunctionIndex.AGGREGATE);
            m_NameToIndex.Add("IFNA", FunctionIndex.IFNA);
            m_NameToIndex.Add("BITAND", FunctionIndex.BITAND);
            m_NameToIndex.Add("BITOR", FunctionIndex.BITOR);
            m_NameToIndex.Add("BITXOR", FunctionIndex.BITXOR);
            m_NameToIndex.Add("BITLSHIFT", FunctionIndex.BITLSHIFT);
            m_NameToIndex.Add("BITRSHIFT", FunctionIndex.BITRSHIFT);
            // Each dotted name from NORM.DIST through Z.TEST has its own key. The undotted forms
            // such as NORMDIST stay separate keys with separate indexes, so the two spellings give
            // different Function instances.
            m_NameToIndex.Add("NORM.DIST", FunctionIndex.NORM_DIST);
            m_NameToIndex.Add("NORM.S.DIST", FunctionIndex.NORM_S_DIST);
            m_NameToIndex.Add("NORM.INV", FunctionIndex.NORM_INV);
            m_NameToIndex.Add("NORM.S.INV", FunctionIndex.NORM_S_INV);
            m_NameToIndex.Add("BETA.DIST", FunctionIndex.BETA_DIST);
            m_NameToIndex.Add("BETA.INV", FunctionIndex.BETA_INV);
            m_NameToIndex.Add("BINOM.DIST", FunctionIndex.BINOM_DIST);
            m_NameToIndex.Add("BINOM.INV", FunctionIndex.BINOM_INV);
            m_NameToIndex.Add("CHISQ.DIST", FunctionIndex.CHISQ_DIST);
            m_NameToIndex.Add("CHISQ.DIST.RT", FunctionIndex.CHISQ_DIST_RT);
            m_NameToIndex.Add("CHISQ.INV", FunctionIndex.CHISQ_INV);
            m_NameToIndex.Add("CHISQ.INV.RT", FunctionIndex.CHISQ_INV_RT);
            m_NameToIndex.Add("CHISQ.TEST", FunctionIndex.CHISQ_TEST);
            m_NameToIndex.Add("CONFIDENCE.NORM", FunctionIndex.CONFIDENCE_NORM);
            m_NameToIndex.Add("CONFIDENCE.T", FunctionIndex.CONFIDENCE_T);
            m_NameToIndex.Add("COVARIANCE.P", FunctionIndex.COVARIANCE_P);
            m_NameToIndex.Add("COVARIANCE.S", FunctionIndex.COVARIANCE_S);
            m_NameToIndex.Add("F.DIST", FunctionIndex.F_DIST);
            m_NameToIndex.Add("F.DIST.RT", FunctionIndex.F_DIST_RT);
            m_NameToIndex.Add("F.INV", FunctionIndex.F_INV);
            m_NameToIndex.Add("F.INV.RT", FunctionIndex.F_INV_RT);
            m_NameToIndex.Add("F.TEST", FunctionIndex.F_TEST);
            m_NameToIndex.Add("GAMMA.DIST", FunctionIndex.GAMMA_DIST);
            m_NameToIndex.Add("GAMMA.INV", FunctionIndex.GAMMA_INV);
            m_NameToIndex.Add("HYPGEOM.DIST", FunctionIndex.HYPGEOM_DIST);
            m_NameToIndex.Add("LOGNORM.DIST", FunctionIndex.LOGNORM_DIST);
            m_NameToIndex.Add("LOGNORM.INV", FunctionIndex.LOGNORM_INV);
            m_NameToIndex.Add("MODE.MULT", FunctionIndex.MODE_MULT);
            m_NameToIndex.Add("MODE.SNGL", FunctionIndex.MODE_SNGL);
            m_NameToIndex.Add("NEGBINOM.DIST", FunctionIndex.NEGBINOM_DIST);
            m_NameToIndex.Add("PERCENTRANK.INC", FunctionIndex.PERCENTRANK_INC);
            m_NameToIndex.Add("PERCENTRANK.EXC", FunctionIndex.PERCENTRANK_EXC);
            m_NameToIndex.Add("POISSON.DIST", FunctionIndex.POISSON_DIST);
            m_NameToIndex.Add("RANK.AVG", FunctionIndex.RANK_AVG);
            m_NameToIndex.Add("RANK.EQ", FunctionIndex.RANK_EQ);
            m_NameToIndex.Add("T.DIST", FunctionIndex.T_DIST);
            m_NameToIndex.Add("T.DIST.2T", FunctionIndex.T_DIST_2T);
            m_NameToIndex.Add("T.DIST.RT", FunctionIndex.T_DIST_RT);
            m_NameToIndex.Add("T.INV", FunctionIndex.T_INV);
            m_NameToIndex.Add("T.INV.2T", FunctionIndex.T_INV_2T);
            m_NameToIndex.Add("T.TEST", FunctionIndex.T_TEST);
            m_NameToIndex.Add("VAR.P", FunctionIndex.VAR_P);
            m_NameToIndex.Add("VAR.S", FunctionIndex.VAR_S);
            m_NameToIndex.Add("WEIBULL.DIST", FunctionIndex.WEIBULL_DIST);
            m_NameToIndex.Add("Z.TEST", FunctionIndex.Z_TEST);
            m_NameToIndex.Add("GAMMALN.PRECISE", FunctionIndex.GAMMALN_PRECISE);
            m_NameToIndex.Add("MAXIFS", FunctionIndex.MAXIFS);
            m_NameToIndex.Add("MINIFS", FunctionIndex.MINIFS);
            m_NameToIndex.Add("IFS", FunctionIndex.IFS);
            m_NameToIndex.Add("SWITCH", FunctionIndex.SWITCH);
            m_NameToIndex.Add("CONCAT", FunctionIndex.CONCAT);
            m_NameToIndex.Add("TEXTJOIN", FunctionIndex.TEXTJOIN);
            m_NameToIndex.Add("ISFORMULA", FunctionIndex.ISFORMULA);
            m_NameToIndex.Add("CEILING.PRECISE", FunctionIndex.CEILING_PRECISE);
            m_NameToIndex.Add("CEILING.MATH", FunctionIndex.CEILING_MATH);
            m_NameToIndex.Add("NUMBERVALUE", FunctionIndex.NUMBERVALUE);
            m_NameToIndex.Add("UNICHAR", FunctionIndex.UNICHAR);
            m_NameToIndex.Add("UNICODE", FunctionIndex.UNICODE);
            m_NameToIndex.Add("STDEV.P", FunctionIndex.STDEV_P);
            m_NameToIndex.Add("STDEV.S", FunctionIndex.STDEV_S);
            m_NameToIndex.Add("FLOOR.MATH", FunctionIndex.FLOOR_MATH);
            m_NameToIndex.Add("SHEET", FunctionIndex.SHEET);
            m_NameToIndex.Add("SHEETS", FunctionIndex.SHEETS);
            // The table holds these names without any prefix. A prefixed spelling such as
            // "_xlfn.SEQUENCE" reaches them only through the second lookup in GetFunction(string).
            m_NameToIndex.Add("SEQUENCE", FunctionIndex.SEQUENCE);
            m_NameToIndex.Add("UNIQUE", FunctionIndex.UNIQUE);
            m_NameToIndex.Add("RANDARRAY", FunctionIndex.RANDARRAY);
            m_NameToIndex.Add("SORTBY", FunctionIndex.SORTBY);
            m_NameToIndex.Add("XLOOKUP", FunctionIndex.XLOOKUP);
            m_NameToIndex.Add("XMATCH", FunctionIndex.XMATCH);
            m_NameToIndex.Add("CHOOSEROWS", FunctionIndex.CHOOSEROWS);
            m_NameToIndex.Add("CHOOSECOLS", FunctionIndex.CHOOSECOLS);
            m_NameToIndex.Add("TOROW", FunctionIndex.TOROW);
            m_NameToIndex.Add("TOCOL", FunctionIndex.TOCOL);
            m_NameToIndex.Add("HSTACK", FunctionIndex.HSTACK);
            m_NameToIndex.Add("VSTACK", FunctionIndex.VSTACK);
            m_NameToIndex.Add("DROP", FunctionIndex.DROP);
            m_NameToIndex.Add("LAMBDA", FunctionIndex.LAMBDA);
            m_NameToIndex.Add("LET", FunctionIndex.LET);
            m_NameToIndex.Add("SCAN", FunctionIndex.SCAN);
            m_NameToIndex.Add("MAP", FunctionIndex.MAP);
            m_NameToIndex.Add("MAKEARRAY", FunctionIndex.MAKEARRAY);
            m_NameToIndex.Add("BYROW", FunctionIndex.BYROW);
            m_NameToIndex.Add("BYCOL", FunctionIndex.BYCOL);
            m_NameToIndex.Add("ENCODEURL", FunctionIndex.ENCODEURL);
            m_NameToIndex.Add("TEXTBEFORE", FunctionIndex.TEXTBEFORE);
            m_NameToIndex.Add("TEXTAFTER", FunctionIndex.TEXTAFTER);
            m_NameToIndex.Add("TEXTSPLIT", FunctionIndex.TEXTSPLIT);
            m_NameToIndex.Add("VALUETOTEXT", FunctionIndex.VALUETOTEXT);
            m_NameToIndex.Add("ARRAYTOTEXT", FunctionIndex.ARRAYTOTEXT);
            m_NameToIndex.Add("XOR", FunctionIndex.XOR);
            m_NameToIndex.Add("SINGLE", FunctionIndex.SINGLE);
            m_NameToIndex.Add("ANCHORARRAY", FunctionIndex.ANCHORARRAY);
            m_NameToIndex.Add("SORT", FunctionIndex.SORT);
            // FILTER maps to SPECIAL_BASE_XLWS, built by CreateFunction as FILTER.
            // "_xlfn._xlws.FILTER" reaches this key after both prefixes are stripped together.
            m_NameToIndex.Add("FILTER", FunctionIndex.SPECIAL_BASE_XLWS);
            m_NameToIndex.Add("STOCKHISTORY", FunctionIndex.STOCKHISTORY);
        }


        /// <summary>
        /// Builds a new Function for one index. It is called only from GetFunction(int), which does
        /// the caching, so each case that returns a Function runs at most once per index. Each case
        /// passes the canonical name and a parameter key to the protected constructor, which hands
        /// the key to FunctionParamsUtil.GetFunctionParams. Many functions share a key; COUNT, SUM,
        /// AVERAGE, MIN and MAX all use "1-255-V-R-A".
        /// </summary>
        private static Function CreateFunction(FunctionIndex index)
        {
            switch (index)
            {
                // Names here must equal the table keys exactly, dots and case included, because
                // Index looks the stored name up again. A differing name would make the built
                // function report USER_DEFINED.
                case FunctionIndex.COUNT:
                    return new Function("COUNT", "1-255-V-R-A");
                case FunctionIndex.IF:
                    return new Function("IF", "2-3-R-VR-V");
                case FunctionIndex.ISNA:
                    return new Function("ISNA", "1-1-V-V-V");
                case FunctionIndex.ISERROR:
                    return new Function("ISERROR", "1-1-V-V-V");
                case FunctionIndex.SUM:
                    return new Function("SUM", "1-255-V-R-A");
                case FunctionIndex.AVERAGE:
                    return new Function("AVERAGE", "1-255-V-R-A");
                case FunctionIndex.MIN:
                    return new Function("MIN", "1-255-V-R-A");
                case FunctionIndex.MAX:
                    return new Function("MAX", "1-255-V-R-A");
                case FunctionIndex.ROW:
                    return new Function("ROW", "0-1-V-R-R");
                case FunctionIndex.COLUMN:
                    return new Function("COLUMN", "0-1-V-R-R");
                case FunctionIndex.NA:
                    // NA, PI, TRUE, FALSE, RAND and NOW pass the single-segment key "V" instead of
                    // the dash-separated form used by most entries.
                    return new Function("NA", "V");
                case FunctionIndex.NPV:
                    return new Function("NPV", "2-255-V-VR-VA");
                case FunctionIndex.STDEV:
                    return new Function("STDEV", "1-255-V-R-A");
                case FunctionIndex.DOLLAR:
                    return new Function("DOLLAR", "1-2-V-V-V");
                case FunctionIndex.FIXED:
                    return new Function("FIXED", "1-3-V-V-V");
                case FunctionIndex.SIN:
                    return new Function("SIN", "1-1-V-V-V");
                case FunctionIndex.COS:
                    return new Function("COS", "1-1-V-V-V");
                case FunctionIndex.TAN:
                    return new Function("TAN", "1-1-V-V-V");
                case FunctionIndex.ATAN:
                    return new Function("ATAN", "1-1-V-V-V");
                case FunctionIndex.PI:
                    return new Function("PI", "V");
                case FunctionIndex.SQRT:
                    return new Function("SQRT", "1-1-V-V-V");
                case FunctionIndex.EXP:
                    return new Function("EXP", "1-1-V-V-V");
                case FunctionIndex.LN:
                    return new Function("LN", "1-1-V-V-V");
                case FunctionIndex.LOG10:
                    return new Function("LOG10", "1-1-V-V-V");
                case FunctionIndex.ABS:
                    return new Function("ABS", "1-1-V-V-V");
                case FunctionIndex.INT:
                    return new Function("INT", "1-1-V-V-V");
                case FunctionIndex.SIGN:
                    return new Function("SIGN", "1-1-V-V-V");
                case FunctionIndex.ROUND:
                    return new Function("ROUND", "2-2-V-V-V");
                case FunctionIndex.LOOKUP:
                    return new Function("LOOKUP", "2-3-V-VR-VA");
                case FunctionIndex.INDEX:
                    return new Function("INDEX", "2-4-R-RV-AV");
                case FunctionIndex.REPT:
                    return new Function("REPT", "2-2-V-V-V");
                case FunctionIndex.MID:
                    return new Function("MID", "3-3-V-V-V");
                case FunctionIndex.LEN:
                    return new Function("LEN", "1-1-V-V-V");
                case FunctionIndex.VALUE:
                    return new Function("VALUE", "1-1-V-V-V");
                case FunctionIndex.TRUE:
                    return new Function("TRUE", "V");
                case FunctionIndex.FALSE:
                    return new Function("FALSE", "V");
                case FunctionIndex.AND:
                    return new Function("AND", "1-255-V-R-A");
                case FunctionIndex.OR:
                    return new Function("OR", "1-255-V-R-A");
                case FunctionIndex.NOT:
                    return new Function("NOT", "1-1-V-V-V");
                case FunctionIndex.MOD:
                    return new Function("MOD", "2-2-V-V-V");
                case FunctionIndex.DCOUNT:
                    // DCOUNT, DSUM, DAVERAGE, DMIN, DMAX, DSTDEV, DVAR, DPRODUCT, DSTDEVP, DVARP,
                    // DCOUNTA and DGET all share the key "3-3-V-RVR-A".
                    return new Function("DCOUNT", "3-3-V-RVR-A");
                case FunctionIndex.DSUM:
                    return new Function("DSUM", "3-3-V-RVR-A");
                case FunctionIndex.DAVERAGE:
                    return new Function("DAVERAGE", "3-3-V-RVR-A");
                case FunctionIndex.DMIN:
                    return new Function("DMIN", "3-3-V-RVR-A");
                case FunctionIndex.DMAX:
                    return new Function("DMAX", "3-3-V-RVR-A");
                case FunctionIndex.DSTDEV:
                    return new Function("DSTDEV", "3-3-V-RVR-A");
                case FunctionIndex.VAR:
                    return new Function("VAR", "1-255-V-R-A");
                case FunctionIndex.DVAR:
                    return new Function("DVAR", "3-3-V-RVR-A");
                case FunctionIndex.TEXT:
                    return new Function("TEXT", "2-2-V-V-V");
                case FunctionIndex.LINEST:
                    return new Function("LINEST", "1-4-A-RRV-AAV");
                case FunctionIndex.TREND:
                    return new Function("TREND", "1-4-A-RRRV-AAAV");
                case FunctionIndex.LOGEST:
                    return new Function("LOGEST", "1-4-A-RRV-AAV");
                case FunctionIndex.GROWTH:
                    return new Function("GROWTH", "1-4-A-RRRV-AAAV");
                // GOTO, HALT and RETURN are built here but have no table key. GetFunction(string)
                // cannot find them by name, their Index reports USER_DEFINED, and only
                // GetFunction(int) reaches them.
                case FunctionIndex.GOTO:
                    return new Function("GOTO", "1-1-V-R-V");
                case FunctionIndex.HALT:
                    return new Function("HALT", "0-1-V-V-V");
                case FunctionIndex.RETURN:
                    return new Function("RETURN", "0-1-V-R-V");
                case FunctionIndex.PV:
                    return new Function("PV", "3-5-V-V-V");
                case FunctionIndex.FV:
                    return new Function("FV", "3-5-V-V-V");
                case FunctionIndex.NPER:
                    return new Function("NPER", "3-5-V-V-V");
                case FunctionIndex.PMT:
                    return new Function("PMT", "3-5-V-V-V");
                case FunctionIndex.RATE:
                    return new Function("RATE", "3-6-V-V-V");
                case FunctionIndex.MIRR:
                    return new Function("MIRR", "3-3-V-RV-AV");
                case FunctionIndex.IRR:
                    return new Function("IRR", "1-2-V-RV-AV");
                case FunctionIndex.RAND:
                    return new Function("RAND", "V");
                case FunctionIndex.MATCH:
                    return new Function("MATCH", "2-3-V-VR-VA");
                case FunctionIndex.DATE:
                    return new Function("DATE", "3-3-V-V-V");
                case FunctionIndex.TIME:
                    return new Function("TIME", "3-3-V-V-V");
                case FunctionIndex.DAY:
                    return new Function("DAY", "1-1-V-V-V");
                case FunctionIndex.MONTH:
                    return new Function("MONTH", "1-1-V-V-V");
                case FunctionIndex.YEAR:
                    return new Function("YEAR", "1-1-V-V-V");
                case FunctionIndex.WEEKDAY:
                    return new Function("WEEKDAY", "1-2-V-V-V");
                case FunctionIndex.HOUR:
                    return new Function("HOUR", "1-1-V-V-V");
                case FunctionIndex.MINUTE:
                    return new Function("MINUTE", "1-1-V-V-V");
                case FunctionIndex.SECOND:
                    return new Function("SECOND", "1-1-V-V-V");
                case FunctionIndex.NOW:
                    return new Function("NOW", "V");
                case FunctionIndex.AREAS:
                    return new Function("AREAS", "1-1-V-R-A");
                case FunctionIndex.ROWS:
                    return new Function("ROWS", "1-1-V-A-A");
                case FunctionIndex.COLUMNS:
                    return new Function("COLUMNS", "1-1-V-A-A");
                case FunctionIndex.OFFSET:
                    return new Function("OFFSET", "3-5-R-RV-RV");
                // ABSREF, RELREF and ARGUMENT likewise have no table key, so only their index
                // reaches them.
                case FunctionIndex.ABSREF:
                    return new Function("ABSREF", "2-2-R-VR-AV");
                case FunctionIndex.RELREF:
                    return new Function("RELREF", "2-2-R-R-V");
                case FunctionIndex.ARGUMENT:
                    return new Function("ARGUMENT", "0-3-V-VR-VV");
                case FunctionIndex.SEARCH:
                    return new Function("SEARCH", "2-3-V-V-V");
                case FunctionIndex.TRANSPOSE:
                    return new Function("TRANSPOSE", "1-1-A-A-A");
                case FunctionIndex.ERROR:
                    return new Function("ERROR", "0-2-V-VR-VA");
                case FunctionIndex.STEP:
                    return new Function("STEP", "V");
                case FunctionIndex.TYPE:
                    return new Function("TYPE", "1-1-V-V-V");
                case FunctionIndex.ECHO:
                    return new Function("ECHO", "0-1-V-V-V");
                // SET.NAME has no table key either; the dotted text is still what ToString prints.
                case FunctionIndex.SET_NAME:
                    return new Function("SET.NAME", "1-2-V-V-V");
                case FunctionIndex.CALLER:
                    return new Function("CALLER", "V");
                case FunctionIndex.DEREF:
                    return new Function("DEREF", "1-1-V-R-V");
                case FunctionIndex.WINDOWS:
                    return new Function("WINDOWS", "0-2-V-V-V");
                case FunctionIndex.DOCUMENTS:
                    return new Function("DOCUMENTS", "0-2-V-V-V");
                case FunctionIndex.ACTIVE_CELL:
                    return new Function("ACTIVE.CELL", "V");
                case FunctionIndex.SELECTION:
                    return new Function("SELECTION", "V");
                case FunctionIndex.RESULT:
                    return new Function("RESULT", "0-1-V-V-V");
                case FunctionIndex.ATAN2:
                    return new Function("ATAN2", "2-2-V-V-V");
                case FunctionIndex.ASIN:
                    return new Function("ASIN", "1-1-V-V-V");
                case FunctionIndex.ACOS:
                    return new Function("ACOS", "1-1-V-V-V");
                case FunctionIndex.CHOOSE:
                    return new Function("CHOOSE", "2-255-R-VR-VV");
                case FunctionIndex.HLOOKUP:
                    return new Function("HLOOKUP", "3-4-V-VRRV-VAV");
                case FunctionIndex.VLOOKUP:
                    return new Function("VLOOKUP", "3-4-V-VRRV-VAV");
                case FunctionIndex.LINKS:
                    return new Function("LINKS", "0-2-V-V-V");
                case FunctionIndex.INPUT:
                    return new Function("INPUT", "1-7-V-V-V");
                case FunctionIndex.ISREF:
                    return new Function("ISREF", "1-1-V-R-R");
                case FunctionIndex.GET_FORMULA:
                    return new Function("GET.FORMULA", "1-1-V-V-V");
                case FunctionIndex.GET_NAME:
                    return new Function("GET.NAME", "1-2-V-V-V");
                case FunctionIndex.SET_VALUE:
                    return new Function("SET.VALUE", "2-2-V-RV-VV");
                case FunctionIndex.LOG:
                    return new Function("LOG", "1-2-V-V-V");
                case FunctionIndex.EXEC:
                    return new Function("EXEC", "1-255-V-V-V");
                case FunctionIndex.CHAR:
                    return new Function("CHAR", "1-1-V-V-V");
                case FunctionIndex.LOWER:
                    return new Function("LOWER", "1-1-V-V-V");
                case FunctionIndex.UPPER:
                    return new Function("UPPER", "1-1-V-V-V");
                case FunctionIndex.PROPER:
                    return new Function("PROPER", "1-1-V-V-V");
                case FunctionIndex.LEFT:
                    return new Function("LEFT", "1-2-V-V-V");
                case FunctionIndex.RIGHT:
                    return new Function("RIGHT", "1-2-V-V-V");
                case FunctionIndex.EXACT:
                    return new Function("EXACT", "2-2-V-V-V");
                case FunctionIndex.TRIM:
                    return new Function("TRIM", "1-1-V-V-V");
                case FunctionIndex.REPLACE:
                    return new Function("REPLACE", "4-4-V-V-V");
                case FunctionIndex.SUBSTITUTE:
                    return new Function("SUBSTITUTE", "3-4-V-V-V");
                case FunctionIndex.CODE:
                    return new Function("CODE", "1-1-V-V-V");
                case FunctionIndex.NAMES:
                    return new Function("NAMES", "0-3-V-V-V");
                case FunctionIndex.DIRECTORY:
                    return new Function("DIRECTORY", "0-1-V-V-V");
                case FunctionIndex.FIND:
                    return new Function("FIND", "2-3-V-V-V");
                case FunctionIndex.CELL:
                    return new Function("CELL", "1-2-V-VR-VR");
                case FunctionIndex.ISERR:
                    return new Function("ISERR", "1-1-V-V-V");
                case FunctionIndex.ISTEXT:
                    return new Function("ISTEXT", "1-1-V-V-V");
                case FunctionIndex.ISNUMBER:
                    return new Function("ISNUMBER", "1-1-V-V-V");
                case FunctionIndex.ISBLANK:
                    return new Function("ISBLANK", "1-1-V-V-V");
                case FunctionIndex.T:
                    return new Function("T", "1-1-V-R-V");
                case FunctionIndex.N:
                    return new Function("N", "1-1-V-R-V");
                // The file entries FOPEN through FPOS have no table keys, so a name lookup returns
                // null for each of them.
                case FunctionIndex.FOPEN:
                    return new Function("FOPEN", "1-2-V-V-V");
                case FunctionIndex.FCLOSE:
                    return new Function("FCLOSE", "1-1-V-V-V");
                case FunctionIndex.FSIZE:
                    return new Function("FSIZE", "1-1-V-V-V");
                case FunctionIndex.FREADLN:
                    return new Function("FREADLN", "1-1-V-V-V");
                case FunctionIndex.FREAD:
                    return new Function("FREAD", "2-2-V-V-V");
                case FunctionIndex.FWRITELN:
                    return new Function("FWRITELN", "2-2-V-V-V");
                case FunctionIndex.FWRITE:
                    return new Function("FWRITE", "2-2-V-V-V");
                case FunctionIndex.FPOS:
                    return new Function("FPOS", "1-2-V-V-V");
                case FunctionIndex.DATEVALUE:
                    return new Function("DATEVALUE", "1-1-V-V-V");
                case FunctionIndex.TIMEVALUE:
                    return new Function("TIMEVALUE", "1-1-V-V-V");
                case FunctionIndex.SLN:
                    return new Function("SLN", "3-3-V-V-V");
                case FunctionIndex.SYD:
                    return new Function("SYD", "4-4-V-V-V");
                case FunctionIndex.DDB:
                    return new Function("DDB", "4-5-V-V-V");
                case FunctionIndex.GET_DEF:
                    return new Function("GET.DEF", "1-3-V-V-V");
                case FunctionIndex.REFTEXT:
                    return new Function("REFTEXT", "1-2-V-RV-VV");
                case FunctionIndex.TEXTREF:
                    return new Function("TEXTREF", "1-2-V-V-V");
                case FunctionIndex.INDIRECT:
                    // INDIRECT, like OFFSET, CELL, RAND, NOW and TODAY, is volatile only through
                    // the switch in Volatile; nothing in the entry here marks it.
                    return new Function("INDIRECT", "1-2-R-V-V");
                case FunctionIndex.REGISTER:
                    return new Function("REGISTER", "1-255-V-V-V");
                case FunctionIndex.CALL:
                    return new Function("CALL", "1-255-V-V-V");
                case FunctionIndex.ADD_BAR:
                    return new Function("ADD.BAR", "2-4-V-V-V");
                case FunctionIndex.ADD_MENU:
                    return new Function("ADD.MENU", "2-4-V-V-V");
                case FunctionIndex.ADD_COMMAND:
                    return new Function("ADD.COMMAND", "3-5-V-V-V");
                case FunctionIndex.ENABLE_COMMAND:
                    return new Function("ENABLE.COMMAND", "4-5-V-V-V");
                case FunctionIndex.CHECK_COMMAND:
                    return new Function("CHECK.COMMAND", "4-5-V-V-V");
                case FunctionIndex.RENAME_COMMAND:
                    return new Function("RENAME.COMMAND", "4-5-V-V-V");
                case FunctionIndex.SHOW_BAR:
                    return new Function("SHOW.BAR", "0-1-V-V-V");
                case FunctionIndex.DELETE_MENU:
                    return new Function("DELETE.MENU", "2-3-V-V-V");
                case FunctionIndex.DELETE_COMMAND:
                    return new Function("DELETE.COMMAND", "3-4-V-V-V");
                case FunctionIndex.GET_CHART_ITEM:
                    return new Function("GET.CHART.ITEM", "1-3-V-V-V");
                case FunctionIndex.DIALOG_BOX:
                    return new Function("DIALOG.BOX", "1-1-V-V-V");
                case FunctionIndex.CLEAN:
                    return new Function("CLEAN", "1-1-V-V-V");
                case FunctionIndex.MDETERM:
                    return new Function("MDETERM", "1-1-V-A-A");
                case FunctionIndex.MINVERSE:
                    return new Function("MINVERSE", "1-1-A-A-A");
                case FunctionIndex.MMULT:
                    return new Function("MMULT", "2-2-A-A-A");
                case FunctionIndex.FILES:
                    return new Function("FILES", "2-255-V-V-V");
                case FunctionIndex.IPMT:
                    return new Function("IPMT", "4-6-V-V-V");
                case FunctionIndex.PPMT:
                    return new Function("PPMT", "4-6-V-V-V");
                case FunctionIndex.COUNTA:
                    return new Function("COUNTA", "1-255-V-R-A");
                case FunctionIndex.CANCEL_KEY:
                    return new Function("CANCEL.KEY", "1-2-V-VR-VA");
                // FOR, WHILE, BREAK and NEXT have no table keys, unlike ELSE, ELSE.IF, END.IF and
                // FOR.CELL further down.
                case FunctionIndex.FOR:
                    return new Function("FOR", "3-4-V-V-V");
                case FunctionIndex.WHILE:
                    return new Function("WHILE", "1-1-V-V-V");
                case FunctionIndex.BREAK:
                    return new Function("BREAK", "V");
                case FunctionIndex.NEXT:
                    return new Function("NEXT", "V");
                case FunctionIndex.INITIATE:
                    return new Function("INITIATE", "2-2-V-V-V");
                case FunctionIndex.REQUEST:
                    return new Function("REQUEST", "2-2-V-V-V");
                case FunctionIndex.POKE:
                    return new Function("POKE", "1-2-V-V-V");
                case FunctionIndex.EXECUTE:
                    return new Function("EXECUTE", "2-2-V-V-V");
                case FunctionIndex.TERMINATE:
                    return new Function("TERMINATE", "1-1-V-V-V");
                case FunctionIndex.RESTART:
                    return new Function("RESTART", "0-1-V-V-V");
                case FunctionIndex.HELP:
                    return new Function("HELP", "0-1-V-V-V");
                case FunctionIndex.GET_BAR:
                    return new Function("GET.BAR", "4-4-V-V-V");
                case FunctionIndex.PRODUCT:
                    return new Function("PRODUCT", "1-255-V-R-A");
                case FunctionIndex.FACT:
                    return new Function("FACT", "1-1-V-V-V");
                // GET.CELL, GET.WORKSPACE, GET.WINDOW and GET.DOCUMENT have table keys; no other
                // GET. entry in this switch does.
                case FunctionIndex.GET_CELL:
                    return new Function("GET.CELL", "1-2-V-VR-VA");
                case FunctionIndex.GET_WORKSPACE:
                    return new Function("GET.WORKSPACE", "1-1-V-V-V");
                case FunctionIndex.GET_WINDOW:
                    return new Function("GET.WINDOW", "1-2-V-V-V");
                case FunctionIndex.GET_DOCUMENT:
                    return new Function("GET.DOCUMENT", "1-2-V-V-V");
                case FunctionIndex.DPRODUCT:
                    return new Function("DPRODUCT", "3-3-V-RVR-A");
                case FunctionIndex.ISNONTEXT:
                    return new Function("ISNONTEXT", "1-1-V-V-V");
                case FunctionIndex.GET_NOTE:
                    return new Function("GET.NOTE", "1-1-V-V-V");
                case FunctionIndex.NOTE:
                    return new Function("NOTE", "1-1-V-V-V");
                case FunctionIndex.STDEVP:
                    return new Function("STDEVP", "1-255-V-R-A");
                case FunctionIndex.VARP:
                    return new Function("VARP", "1-255-V-R-A");
                case FunctionIndex.DSTDEVP:
                    return new Function("DSTDEVP", "3-3-V-RVR-A");
                case FunctionIndex.DVARP:
                    return new Function("DVARP", "3-3-V-RVR-A");
                case FunctionIndex.TRUNC:
                    return new Function("TRUNC", "1-2-V-V-V");
                case FunctionIndex.ISLOGICAL:
                    return new Function("ISLOGICAL", "1-1-V-V-V");
                case FunctionIndex.DCOUNTA:
                    return new Function("DCOUNTA", "3-3-V-RVR-A");
                case FunctionIndex.DELETE_BAR:
                    return new Function("DELETE.BAR", "1-1-V-V-V");
                case FunctionIndex.UNREGISTER:
                    return new Function("UNREGISTER", "1-1-V-V-V");
                case FunctionIndex.USDOLLAR:
                    return new Function("USDOLLAR", "1-2-V-V-V");
                case FunctionIndex.FINDB:
                    return new Function("FINDB", "2-3-V-V-V");
                case FunctionIndex.SEARCHB:
                    return new Function("SEARCHB", "2-3-V-V-V");
                case FunctionIndex.REPLACEB:
                    return new Function("REPLACEB", "4-4-V-V-V");
                case FunctionIndex.LEFTB:
                    return new Function("LEFTB", "1-2-V-V-V");
                case FunctionIndex.RIGHTB:
                    return new Function("RIGHTB", "1-2-V-V-V");
                case FunctionIndex.MIDB:
                    return new Function("MIDB", "3-3-V-V-V");
                case FunctionIndex.LENB:
                    return new Function("LENB", "1-1-V-V-V");
                case FunctionIndex.ROUNDUP:
                    return new Function("ROUNDUP", "2-2-V-V-V");
                case FunctionIndex.ROUNDDOWN:
                    return new Function("ROUNDDOWN", "2-2-V-V-V");
                case FunctionIndex.ASC:
                    return new Function("ASC", "1-1-V-V-V");
                // Builds the name DBCS for the WIDECHAR index, so ToString prints DBCS and lookups
                // of both "DBCS" and "WIDECHAR" return this one instance.
                case FunctionIndex.WIDECHAR:
                    return new Function("DBCS", "1-1-V-V-V");
                case FunctionIndex.RANK:
                    return new Function("RANK", "2-3-V-VRV-VAV");
                case FunctionIndex.ADDRESS:
                    return new Function("ADDRESS", "2-5-V-V-V");
                case FunctionIndex.DAYS360:
                    return new Function("DAYS360", "2-3-V-V-V");
                case FunctionIndex.TODAY:
                    return new Function("TODAY", "V");
                case FunctionIndex.VDB:
                    return new Function("VDB", "5-7-V-V-V");
                // ELSE uses the single-segment key "V", as does END.IF below.
                case FunctionIndex.ELSE:
                    return new Function("ELSE", "V");
                case FunctionIndex.ELSE_IF:
                    return new Function("ELSE.IF", "1-1-V-V-V");
                case FunctionIndex.END_IF:
                    return new Function("END.IF", "V");
                case FunctionIndex.FOR_CELL:
                    return new Function("FOR.CELL", "1-3-V-V-V");
                case FunctionIndex.MEDIAN:
                    return new Function("MEDIAN", "1-255-V-R-A");
                case FunctionIndex.SUMPRODUCT:
                    return new Function("SUMPRODUCT", "1-255-V-A-A");
                case FunctionIndex.SINH:
                    return new Function("SINH", "1-1-V-V-V");
                case FunctionIndex.COSH:
                    return new Function("COSH", "1-1-V-V-V");
                case FunctionIndex.TANH:
                    return new Function("TANH", "1-1-V-V-V");
                case FunctionIndex.ASINH:
                    return new Function("ASINH", "1-1-V-V-V");
                case FunctionIndex.ACOSH:
                    return new Function("ACOSH", "1-1-V-V-V");
                case FunctionIndex.ATANH:
                    return new Function("ATANH", "1-1-V-V-V");
                case FunctionIndex.DGET:
                    return new Function("DGET", "3-3-V-RVR-A");
                case FunctionIndex.CREATE_OBJECT:
                    return new Function("CREATE.OBJECT", "2-11-V-V-V");
                // The VOLATILE entry has no table key, so it reports USER_DEFINED, and the
                // Volatile property gives false for it.
                case FunctionIndex.VOLATILE:
                    return new Function("VOLATILE", "0-1-V-V-V");
                case FunctionIndex.LAST_ERROR:
                    return new Function("LAST.ERROR", "V");
                case FunctionIndex.CUSTOM_UNDO:
                    return new Function("CUSTOM.UNDO", "0-255-V-V-V");
                case FunctionIndex.CUSTOM_REPEAT:
                    return new Function("CUSTOM.REPEAT", "0-255-V-V-V");
                case FunctionIndex.FORMULA_CONVERT:
                    return new Function("FORMULA.CONVERT", "2-255-V-V-V");
                case FunctionIndex.GET_LINK_INFO:
                    return new Function("GET.LINK.INFO", "2-4-V-V-V");
                case FunctionIndex.TEXT_BOX:
                    return new Function("TEXT.BOX", "1-255-V-V-V");
                case FunctionIndex.INFO:
                    return new Function("INFO", "1-1-V-V-V");
                case FunctionIndex.GROUP:
                    return new Function("GROUP", "V");
                case FunctionIndex.GET_OBJECT:
                    return new Function("GET.OBJECT", "1-255-V-V-V");
                case FunctionIndex.DB:
                    return new Function("DB", "4-5-V-V-V");
                case FunctionIndex.PAUSE:
                    return new Function("PAUSE", "0-1-V-V-V");
                case FunctionIndex.RESUME:
                    return new Function("RESUME", "0-1-V-V-V");
                case FunctionIndex.FREQUENCY:
                    return new Function("FREQUENCY", "2-2-A-A-A");
                case FunctionIndex.ADD_TOOLBAR:
                    return new Function("ADD.TOOLBAR", "0-2-V-V-V");
                case FunctionIndex.DELETE_TOOLBAR:
                    return new Function("DELETE.TOOLBAR", "1-1-V-V-V");
                case FunctionIndex.RESET_TOOLBAR:
                    return new Function("RESET.TOOLBAR", "1-1-V-V-V");
                case FunctionIndex.EVALUATE:
                    return new Function("EVALUATE", "1-1-V-V-V");
                case FunctionIndex.GET_TOOLBAR:
                    return new Function("GET.TOOLBAR", "1-2-V-V-V");
                case FunctionIndex.GET_TOOL:
                    return new Function("GET.TOOL", "1-3-V-V-V");
                case FunctionIndex.SPELLING_CHECK:
                    return new Function("SPELLING.CHECK", "1-3-V-V-V");
                case FunctionIndex.ERROR_TYPE:
                    return new Function("ERROR.TYPE", "1-1-V-V-V");
                case FunctionIndex.APP_TITLE:
                    return new Function("APP.TITLE", "0-1-V-V-V");
                case FunctionIndex.WINDOW_TITLE:
                    return new Function("WINDOW.TITLE", "0-1-V-V-V");
                case FunctionIndex.SAVE_TOOLBAR:
                    return new Function("SAVE.TOOLBAR", "0-2-V-V-V");
                case FunctionIndex.ENABLE_TOOL:
                    return new Function("ENABLE.TOOL", "3-3-V-V-V");
                case FunctionIndex.PRESS_TOOL:
                    return new Function("PRESS.TOOL", "3-3-V-V-V");
                case FunctionIndex.REGISTER_ID:
                    return new Function("REGISTER.ID", "2-3-V-V-V");
                case FunctionIndex.GET_WORKBOOK:
                    return new Function("GET.WORKBOOK", "1-2-V-V-V");
                case FunctionIndex.AVEDEV:
                    return new Function("AVEDEV", "1-255-V-R-A");
                case FunctionIndex.BETADIST:
                    return new Function("BETADIST", "3-5-V-V-V");
                case FunctionIndex.GAMMALN:
                    return new Function("GAMMALN", "1-1-V-V-V");
                case FunctionIndex.BETAINV:
                    return new Function("BETAINV", "3-5-V-V-V");
                case FunctionIndex.BINOMDIST:
                    return new Function("BINOMDIST", "4-4-V-V-V");
                case FunctionIndex.CHIDIST:
                    return new Function("CHIDIST", "2-2-V-V-V");
                case FunctionIndex.CHIINV:
                    return new Function("CHIINV", "2-2-V-V-V");
                case FunctionIndex.COMBIN:
                    return new Function("COMBIN", "2-2-V-V-V");
                case FunctionIndex.CONFIDENCE:
                    return new Function("CONFIDENCE", "3-3-V-V-V");
                case FunctionIndex.CRITBINOM:
                    return new Function("CRITBINOM", "3-3-V-V-V");
                case FunctionIndex.EVEN:
                    return new Function("EVEN", "1-1-V-V-V");
                case FunctionIndex.EXPONDIST:
                    return new Function("EXPONDIST", "3-3-V-V-V");
                case FunctionIndex.FDIST:
                    return new Function("FDIST", "3-3-V-V-V");
                case FunctionIndex.FINV:
                    return new Function("FINV", "3-3-V-V-V");
                case FunctionIndex.FISHER:
                    return new Function("FISHER", "1-1-V-V-V");
                case FunctionIndex.FISHERINV:
                    return new Function("FISHERINV", "1-1-V-V-V");
                case FunctionIndex.FLOOR:
                    return new Function("FLOOR", "2-2-V-V-V");
                case FunctionIndex.GAMMADIST:
                    return new Function("GAMMADIST", "4-4-V-V-V");
                case FunctionIndex.GAMMAINV:
                    return new Function("GAMMAINV", "3-3-V-V-V");
                case FunctionIndex.CEILING:
                    return new Function("CEILING", "2-2-V-V-V");
                case FunctionIndex.HYPGEOMDIST:
                    return new Function("HYPGEOMDIST", "4-4-V-V-V");
                case FunctionIndex.LOGNORMDIST:
                    return new Function("LOGNORMDIST", "3-3-V-V-V");
                case FunctionIndex.LOGINV:
                    return new Function("LOGINV", "3-3-V-V-V");
                case FunctionIndex.NEGBINOMDIST:
                    return new Function("NEGBINOMDIST", "3-3-V-V-V");
                case FunctionIndex.NORMDIST:
                    return new Function("NORMDIST", "4-4-V-V-V");
                case FunctionIndex.NORMSDIST:
                    return new Function("NORMSDIST", "1-1-V-V-V");
                case FunctionIndex.NORMINV:
                    return new Function("NORMINV", "3-3-V-V-V");
                case FunctionIndex.NORMSINV:
                    return new Function("NORMSINV", "1-1-V-V-V");
                case FunctionIndex.STANDARDIZE:
                    return new Function("STANDARDIZE", "3-3-V-V-V");
                case FunctionIndex.ODD:
                    return new Function("ODD", "1-1-V-V-V");
                case FunctionIndex.PERMUT:
                    return new Function("PERMUT", "2-2-V-V-V");
                case FunctionIndex.POISSON:
                    return new Function("POISSON", "3-3-V-V-V");
                case FunctionIndex.TDIST:
                    return new Function("TDIST", "3-3-V-V-V");
                case FunctionIndex.WEIBULL:
                    return new Function("WEIBULL", "4-4-V-V-V");
                case FunctionIndex.SUMXMY2:
                    return new Function("SUMXMY2", "2-2-V-A-A");
                case FunctionIndex.SUMX2MY2:
                    return new Function("SUMX2MY2", "2-2-V-A-A");
                case FunctionIndex.SUMX2PY2:
                    return new Function("SUMX2PY2", "2-2-V-A-A");
                case FunctionIndex.CHITEST:
                    return new Function("CHITEST", "2-2-V-A-A");
                case FunctionIndex.CORREL:
                    return new Function("CORREL", "2-2-V-A-A");
                case FunctionIndex.COVAR:
                    return new Function("COVAR", "2-2-V-A-A");
                case FunctionIndex.FORECAST:
                    return new Function("FORECAST", "3-3-V-VA-VA");
                // FORECAST.LINEAR gets the same key as FORECAST; the ETS entries below use longer
                // keys.
                case FunctionIndex.FORECAST_LINEAR:
                    return new Function("FORECAST.LINEAR", "3-3-V-VA-VA");
                case FunctionIndex.FORECAST_ETS:
                    return new Function("FORECAST.ETS", "3-6-V-VAAV-VAAV");
                case FunctionIndex.FORECAST_ETS_SEASONALITY:
                    return new Function("FORECAST.ETS.SEASONALITY", "2-4-V-AAV-AAV");
                case FunctionIndex.FORECAST_ETS_CONFINT:
                    return new Function("FORECAST.ETS.CONFINT", "3-7-V-VAAV-VAAV");
                case FunctionIndex.FORECAST_ETS_STAT:
                    return new Function("FORECAST.ETS.STAT", "3-6-V-AAV-AAV");
                case FunctionIndex.FTEST:
                    return new Function("FTEST", "2-2-V-A-A");
                case FunctionIndex.INTERCEPT:
                    return new Function("INTERCEPT", "2-2-V-A-A");
                case FunctionIndex.PEARSON:
                    return new Function("PEARSON", "2-2-V-A-A");
                case FunctionIndex.RSQ:
                    return new Function("RSQ", "2-2-V-A-A");
                case FunctionIndex.STEYX:
                    return new Function("STEYX", "2-2-V-A-A");
                case FunctionIndex.SLOPE:
                    return new Function("SLOPE", "2-2-V-A-A");
                case FunctionIndex.TTEST:
                    return new Function("TTEST", "4-4-V-AAV-AAV");
                case FunctionIndex.PROB:
                    return new Function("PROB", "3-4-V-AAV-AAV");
                case FunctionIndex.DEVSQ:
                    return new Function("DEVSQ", "1-255-V-R-A");
                case FunctionIndex.GEOMEAN:
                    return new Function("GEOMEAN", "1-255-V-R-A");
                case FunctionIndex.HARMEAN:
                    return new Function("HARMEAN", "1-255-V-R-A");
                case FunctionIndex.SUMSQ:
                    return new Function("SUMSQ", "1-255-V-R-A");
                case FunctionIndex.KURT:
                    return new Function("KURT", "1-255-V-R-A");
                case FunctionIndex.SKEW:
                    return new Function("SKEW", "1-255-V-R-A");
                case FunctionIndex.ZTEST:
                    return new Function("ZTEST", "2-3-V-RV-AV");
                case FunctionIndex.LARGE:
                    return new Function("LARGE", "2-2-V-AV-AV");
                case FunctionIndex.SMALL:
                    return new Function("SMALL", "2-2-V-AV-AV");
                case FunctionIndex.QUARTILE:
                    return new Function("QUARTILE", "2-2-V-RV-AV");
                case FunctionIndex.QUARTILE_INC:
                    return new Function("QUARTILE.INC", "2-2-V-RV-AV");
                case FunctionIndex.QUARTILE_EXC:
                    return new Function("QUARTILE.EXC", "2-2-V-RV-AV");
                case FunctionIndex.PERCENTILE:
                    return new Function("PERCENTILE", "2-2-V-RV-AV");
                case FunctionIndex.PERCENTILE_INC:
                    return new Function("PERCENTILE.INC", "2-2-V-RV-AV");
                case FunctionIndex.PERCENTILE_EXC:
                    return new Function("PERCENTILE.EXC", "2-2-V-RV-AV");
                case FunctionIndex.PERCENTRANK:
                    return new Function("PERCENTRANK", "2-3-V-RV-AV");
                case FunctionIndex.MODE:
                    return new Function("MODE", "1-255-V-A-A");
                case FunctionIndex.TRIMMEAN:
                    return new Function("TRIMMEAN", "2-2-V-RV-AV");
                case FunctionIndex.TINV:
                    return new Function("TINV", "2-2-V-V-V");
                case FunctionIndex.MOVIE_COMMAND:
                    return new Function("MOVIE.COMMAND", "3-4-V-V-V");
                case FunctionIndex.GET_MOVIE:
                    return new Function("GET.MOVIE", "2-3-V-V-V");
                case FunctionIndex.CONCATENATE:
                    return new Function("CONCATENATE", "1-255-V-V-V");
                case FunctionIndex.POWER:
                    return new Function("POWER", "2-2-V-V-V");
                case FunctionIndex.PIVOT_ADD_DATA:
                    return new Function("PIVOT.ADD.DATA", "2-255-V-V-V");
                case FunctionIndex.GET_PIVOT_TABLE:
                    return new Function("GET.PIVOT.TABLE", "1-2-V-V-V");
                case FunctionIndex.GET_PIVOT_FIELD:
                    return new Function("GET.PIVOT.FIELD", "1-3-V-V-V");
                case FunctionIndex.GET_PIVOT_ITEM:
                    return new Function("GET.PIVOT.ITEM", "1-4-V-V-V");
                case FunctionIndex.RADIANS:
                    return new Function("RADIANS", "1-1-V-V-V");
                case FunctionIndex.DEGREES:
                    return new Function("DEGREES", "1-1-V-V-V");
                case FunctionIndex.SUBTOTAL:
                    return new Function("SUBTOTAL", "2-255-V-VR-VA");
                case FunctionIndex.SUMIF:
                    return new Function("SUMIF", "2-3-V-RVR-AVA");
                case FunctionIndex.COUNTIF:
                    return new Function("COUNTIF", "2-2-V-RVR-AVA");
                case FunctionIndex.COUNTBLANK:
                    return new Function("COUNTBLANK", "1-1-V-R-A");
                case FunctionIndex.SCENARIO_GET:
                    return new Function("SCENARIO.GET", "1-2-V-V-V");
                case FunctionIndex.OPTIONS_LISTS_GET:
                    return new Function("OPTIONS.LISTS.GET", "1-1-V-V-V");
                case FunctionIndex.ISPMT:
                    return new Function("ISPMT", "4-4-V-V-V");
                case FunctionIndex.DATEDIF:
                    return new Function("DATEDIF", "3-3-V-V-V");
                case FunctionIndex.DATESTRING:
                    return new Function("DATESTRING", "1-1-V-V-V");
                case FunctionIndex.NUMBERSTRING:
                    return new Function("NUMBERSTRING", "2-2-V-V-V");
                case FunctionIndex.ROMAN:
                    return new Function("ROMAN", "1-2-V-V-V");
                case FunctionIndex.OPEN_DIALOG:
                    return new Function("OPEN.DIALOG", "0-4-V-V-V");
                case FunctionIndex.SAVE_DIALOG:
                    return new Function("SAVE.DIALOG", "0-5-V-V-V");
                case FunctionIndex.VIEW_GET:
                    return new Function("VIEW.GET", "1-2-V-V-V");
                case FunctionIndex.GETPIVOTDATA:
                    return new Function("GETPIVOTDATA", "2-255-V-VRV-VRV");
                case FunctionIndex.HYPERLINK:
                    return new Function("HYPERLINK", "1-2-V-V-V");
                case FunctionIndex.PHONETIC:
                    return new Function("PHONETIC", "1-1-V-R-A");
                case FunctionIndex.AVERAGEA:
                    return new Function("AVERAGEA", "1-255-V-R-A");
                case FunctionIndex.MAXA:
                    return new Function("MAXA", "1-255-V-R-A");
                case FunctionIndex.MINA:
                    return new Function("MINA", "1-255-V-R-A");
                case FunctionIndex.STDEVPA:
                    return new Function("STDEVPA", "1-255-V-R-A");
                case FunctionIndex.VARPA:
                    return new Function("VARPA", "1-255-V-R-A");
                case FunctionIndex.STDEVA:
                    return new Function("STDEVA", "1-255-V-R-A");
                case FunctionIndex.VARA:
                    return new Function("VARA", "1-255-V-R-A");
                // BAHTTEXT, the THAI entries, ISTHAIDIGIT, ROUNDBAHTDOWN, ROUNDBAHTUP and RTD are
                // built here but have no table keys, so GetFunction(string) returns null for their
                // names.
                case FunctionIndex.BAHTTEXT:
                    return new Function("BAHTTEXT", "1-1-V-V-V");
                case FunctionIndex.THAIDAYOFWEEK:
                    return new Function("THAIDAYOFWEEK", "1-1-V-V-V");
                case FunctionIndex.THAIDIGIT:
                    return new Function("THAIDIGIT", "1-1-V-V-V");
                case FunctionIndex.THAIMONTHOFYEAR:
                    return new Function("THAIMONTHOFYEAR", "1-1-V-V-V");
                case FunctionIndex.THAINUMSOUND:
                    return new Function("THAINUMSOUND", "1-1-V-V-V");
                case FunctionIndex.THAINUMSTRING:
                    return new Function("THAINUMSTRING", "1-1-V-V-V");
                case FunctionIndex.THAISTRINGLENGTH:
                    return new Function("THAISTRINGLENGTH", "1-1-V-V-V");
                case FunctionIndex.ISTHAIDIGIT:
                    return new Function("ISTHAIDIGIT", "1-1-V-V-V");
                case FunctionIndex.ROUNDBAHTDOWN:
                    return new Function("ROUNDBAHTDOWN", "1-1-V-V-V");
                case FunctionIndex.ROUNDBAHTUP:
                    return new Function("ROUNDBAHTUP", "1-1-V-V-V");
                case FunctionIndex.THAIYEAR:
                    return new Function("THAIYEAR", "1-1-V-V-V");
                case FunctionIndex.RTD:
                    return new Function("RTD", "3-255-V-V-V");
                case FunctionIndex.CUBEVALUE:
                    return new Function("CUBEVALUE", "1-255-V-V-V");
                case FunctionIndex.CUBEMEMBER:
                    return new Function("CUBEMEMBER", "2-3-V-V-V");
                case FunctionIndex.CUBEMEMBERPROPERTY:
                    return new Function("CUBEMEMBERPROPERTY", "3-3-V-V-V");
                case FunctionIndex.CUBERANKEDMEMBER:
                    return new Function("CUBERANKEDMEMBER", "3-4-V-V-V");
                // Returns HEX2BIN for this member, matching the table entry that maps HEX2BIN to
                // it.
                case FunctionIndex.SPECIAL_BASE_ADDINFIRST:
                    return new Function("HEX2BIN", "1-2-V-V-V");
                case FunctionIndex.HEX2DEC:
                    return new Function("HEX2DEC", "1-1-V-V-V");
                case FunctionIndex.HEX2OCT:
                    return new Function("HEX2OCT", "1-2-V-V-V");
                case FunctionIndex.DEC2BIN:
                    return new Function("DEC2BIN", "1-2-V-V-V");
                case FunctionIndex.DEC2HEX:
                    return new Function("DEC2HEX", "1-2-V-V-V");
                case FunctionIndex.DEC2OCT:
                    return new Function("DEC2OCT", "1-2-V-V-V");
                case FunctionIndex.OCT2BIN:
                    return new Function("OCT2BIN", "1-2-V-V-V");
                case FunctionIndex.OCT2DEC:
                    return new Function("OCT2DEC", "1-1-V-V-V");
                case FunctionIndex.OCT2HEX:
                    return new Function("OCT2HEX", "1-2-V-V-V");
                case FunctionIndex.BIN2DEC:
                    return new Function("BIN2DEC", "1-1-V-V-V");
                case FunctionIndex.BIN2OCT:
                    return new Function("BIN2OCT", "1-2-V-V-V");
                case FunctionIndex.BIN2HEX:
                    return new Function("BIN2HEX", "1-2-V-V-V");
                case FunctionIndex.IMSUB:
                    return new Function("IMSUB", "2-2-V-V-V");
                case FunctionIndex.IMDIV:
                    return new Function("IMDIV", "2-2-V-V-V");
                case FunctionIndex.IMPOWER:
                    return new Function("IMPOWER", "2-2-V-V-V");
                case FunctionIndex.IMABS:
                    return new Function("IMABS", "1-1-V-V-V");
                case FunctionIndex.IMSQRT:
                    return new Function("IMSQRT", "1-1-V-V-V");
                case FunctionIndex.IMLN:
                    return new Function("IMLN", "1-1-V-V-V");
                case FunctionIndex.IMLOG2:
                    return new Function("IMLOG2", "1-1-V-V-V");
                case FunctionIndex.IMLOG10:
                    return new Function("IMLOG10", "1-1-V-V-V");
                case FunctionIndex.IMSIN:
                    return new Function("IMSIN", "1-1-V-V-V");
                case FunctionIndex.IMCOS:
                    return new Function("IMCOS", "1-1-V-V-V");
                case FunctionIndex.IMEXP:
                    return new Function("IMEXP", "1-1-V-V-V");
                case FunctionIndex.IMARGUMENT:
                    return new Function("IMARGUMENT", "1-1-V-V-V");
                case FunctionIndex.IMCONJUGATE:
                    return new Function("IMCONJUGATE", "1-1-V-V-V");
                case FunctionIndex.IMAGINARY:
                    return new Function("IMAGINARY", "1-1-V-V-V");
                case FunctionIndex.IMREAL:
                    return new Function("IMREAL", "1-1-V-V-V");
                case FunctionIndex.COMPLEX:
                    return new Function("COMPLEX", "2-3-V-V-V");
                case FunctionIndex.IMSUM:
                    return new Function("IMSUM", "1-255-V-V-V");
                case FunctionIndex.IMPRODUCT:
                    return new Function("IMPRODUCT", "1-255-V-R-V");
                case FunctionIndex.SERIESSUM:
                    return new Function("SERIESSUM", "4-4-V-VVVR-VVVA");
                case FunctionIndex.FACTDOUBLE:
                    return new Function("FACTDOUBLE", "1-1-V-V-V");
                case FunctionIndex.SQRTPI:
                    return new Function("SQRTPI", "1-1-V-V-V");
                case FunctionIndex.QUOTIENT:
                    return new Function("QUOTIENT", "2-2-V-V-V");
                case FunctionIndex.DELTA:
                    return new Function("DELTA", "2-2-V-V-V");
                case FunctionIndex.GESTEP:
                    return new Function("GESTEP", "1-2-V-V-V");
                case FunctionIndex.ISEVEN:
                    return new Function("ISEVEN", "1-1-V-V-V");
                case FunctionIndex.ISODD:
                    return new Function("ISODD", "1-1-V-V-V");
                case FunctionIndex.MROUND:
                    return new Function("MROUND", "2-2-V-V-V");
                case FunctionIndex.ERF:
                    return new Function("ERF", "1-2-V-V-V");
                case FunctionIndex.ERFC:
                    return new Function("ERFC", "1-1-V-V-V");
                case FunctionIndex.BESSELJ:
                    return new Function("BESSELJ", "2-2-V-V-V");
                case FunctionIndex.BESSELK:
                    return new Function("BESSELK", "2-2-V-V-V");
                case FunctionIndex.BESSELY:
                    return new Function("BESSELY", "2-2-V-V-V");
                case FunctionIndex.BESSELI:
                    return new Function("BESSELI", "2-2-V-V-V");
                case FunctionIndex.XIRR:
                    return new Function("XIRR", "2-3-V-RRV-AAV");
                case FunctionIndex.XNPV:
                    return new Function("XNPV", "3-3-V-VR-VA");
                case FunctionIndex.PRICEMAT:
                    return new Function("PRICEMAT", "5-6-V-V-V");
                case FunctionIndex.YIELDMAT:
                    return new Function("YIELDMAT", "5-6-V-V-V");
                case FunctionIndex.INTRATE:
                    return new Function("INTRATE", "4-5-V-V-V");
                case FunctionIndex.RECEIVED:
                    return new Function("RECEIVED", "4-5-V-V-V");
                case FunctionIndex.DISC:
                    return new Function("DISC", "4-5-V-V-V");
                case FunctionIndex.PRICEDISC:
                    return new Function("PRICEDISC", "4-5-V-V-V");
                case FunctionIndex.YIELDDISC:
                    return new Function("YIELDDISC", "4-5-V-V-V");
                case FunctionIndex.TBILLEQ:
                    return new Function("TBILLEQ", "3-3-V-V-V");
                case FunctionIndex.TBILLPRICE:
                    return new Function("TBILLPRICE", "3-3-V-V-V");
                case FunctionIndex.TBILLYIELD:
                    return new Function("TBILLYIELD", "3-3-V-V-V");
                case FunctionIndex.PRICE:
                    return new Function("PRICE", "6-7-V-V-V");
                case FunctionIndex.YIELD:
                    return new Function("YIELD", "6-7-V-V-V");
                case FunctionIndex.DOLLARDE:
                    return new Function("DOLLARDE", "2-2-V-V-V");
                case FunctionIndex.DOLLARFR:
                    return new Function("DOLLARFR", "2-2-V-V-V");
                case FunctionIndex.NOMINAL:
                    return new Function("NOMINAL", "2-2-V-V-V");
                case FunctionIndex.EFFECT:
                    return new Function("EFFECT", "2-2-V-V-V");
                case FunctionIndex.CUMPRINC:
                    return new Function("CUMPRINC", "6-6-V-V-V");
                case FunctionIndex.CUMIPMT:
                    return new Function("CUMIPMT", "6-6-V-V-V");
                case FunctionIndex.EDATE:
                    return new Function("EDATE", "2-2-V-V-V");
                case FunctionIndex.EOMONTH:
                    return new Function("EOMONTH", "2-2-V-V-V");
                case FunctionIndex.YEARFRAC:
                    return new Function("YEARFRAC", "2-3-V-V-V");
                case FunctionIndex.COUPDAYBS:
                    return new Function("COUPDAYBS", "3-4-V-V-V");
                case FunctionIndex.COUPDAYS:
                    return new Function("COUPDAYS", "3-4-V-V-V");
                case FunctionIndex.COUPDAYSNC:
                    return new Function("COUPDAYSNC", "3-4-V-V-V");
                case FunctionIndex.COUPNCD:
                    return new Function("COUPNCD", "3-4-V-V-V");
                case FunctionIndex.COUPNUM:
                    return new Function("COUPNUM", "3-4-V-V-V");
                case FunctionIndex.COUPPCD:
                    return new Function("COUPPCD", "3-4-V-V-V");
                case FunctionIndex.DURATION:
                    return new Function("DURATION", "5-6-V-V-V");
                case FunctionIndex.MDURATION:
                    return new Function("MDURATION", "5-6-V-V-V");
                case FunctionIndex.ODDLPRICE:
                    return new Function("ODDLPRICE", "7-8-V-V-V");
                case FunctionIndex.ODDLYIELD:
                    return new Function("ODDLYIELD", "7-8-V-V-V");
                case FunctionIndex.ODDFPRICE:
                    return new Function("ODDFPRICE", "8-9-V-V-V");
                case FunctionIndex.ODDFYIELD:
                    return new Function("ODDFYIELD", "8-9-V-V-V");
                case FunctionIndex.RANDBETWEEN:
                    return new Function("RANDBETWEEN", "2-2-V-V-V");
                case FunctionIndex.WEEKNUM:
                    return new Function("WEEKNUM", "1-2-V-V-V");
                case FunctionIndex.AMORDEGRC:
                    return new Function("AMORDEGRC", "6-7-V-V-V");
                case FunctionIndex.AMORLINC:
                    return new Function("AMORLINC", "6-7-V-V-V");
                case FunctionIndex.CONVERT:
                    return new Function("CONVERT", "3-3-V-V-V");
                case FunctionIndex.ACCRINT:
                    return new Function("ACCRINT", "6-8-V-V-V");
                case FunctionIndex.ACCRINTM:
                    return new Function("ACCRINTM", "4-5-V-V-V");
                case FunctionIndex.WORKDAY:
                    return new Function("WORKDAY", "2-3-V-R-V");
                case FunctionIndex.NETWORKDAYS:
                    return new Function("NETWORKDAYS", "2-3-V-R-A");
                case FunctionIndex.GCD:
                    return new Function("GCD", "1-255-V-R-V");
                case FunctionIndex.MULTINOMIAL:
                    return new Function("MULTINOMIAL", "1-255-V-R-V");
                case FunctionIndex.LCM:
                    return new Function("LCM", "1-255-V-R-V");
                case FunctionIndex.FVSCHEDULE:
                    return new Function("FVSCHEDULE", "2-2-V-R-V");
                case FunctionIndex.CUBEKPIMEMBER:
                    return new Function("CUBEKPIMEMBER", "3-4-V-V-V");
                case FunctionIndex.CUBESET:
                    return new Function("CUBESET", "2-5-V-V-V");
                case FunctionIndex.CUBESETCOUNT:
                    return new Function("CUBESETCOUNT", "1-1-V-V-V");
                case FunctionIndex.IFERROR:
                    return new Function("IFERROR", "2-2-V-V-V");
                case FunctionIndex.COUNTIFS:
                    // COUNTIFS, SUMIFS, AVERAGEIFS, MAXIFS, MINIFS and IFS have keys with a sixth
                    // dash-separated field. It goes unchanged to GetFunctionParams like any other
                    // key.
                    return new Function("COUNTIFS", "2-255-V-RV-AV-2");
                case FunctionIndex.SUMIFS:
                    return new Function("SUMIFS", "3-255-V-RRV-AAV-2");
                case FunctionIndex.AVERAGEIF:
                    return new Function("AVERAGEIF", "2-3-V-RVR-AVA");
                case FunctionIndex.AVERAGEIFS:
                    return new Function("AVERAGEIFS", "3-255-V-RRV-AAV-2");
                // Returns DAYS, matching the table entry that maps DAYS to this member.
                case FunctionIndex.SPECIAL_BASE_XLFN:
                    return new Function("DAYS", "2-2-V-V-V");
                case FunctionIndex.WORKDAY_INTL:
                    return new Function("WORKDAY.INTL", "2-4-V-RRVR-VVVA");
                case FunctionIndex.NETWORKDAYS_INTL:
                    return new Function("NETWORKDAYS.INTL", "2-4-V-VVVR-VVVA");
                case FunctionIndex.AGGREGATE:
                    return new Function("AGGREGATE", "3-255-V-VVR-VVA");
                case FunctionIndex.IFNA:
                    return new Function("IFNA", "2-2-V-V-V");
                case FunctionIndex.BITAND:
                    return new Function("BITAND", "2-2-V-V-V");
                case FunctionIndex.BITOR:
                    return new Function("BITOR", "2-2-V-V-V");
                case FunctionIndex.BITXOR:
                    return new Function("BITXOR", "2-2-V-V-V");
                case FunctionIndex.BITLSHIFT:
                    return new Function("BITLSHIFT", "2-2-V-V-V");
                case FunctionIndex.BITRSHIFT:
                    return new Function("BITRSHIFT", "2-2-V-V-V");
                case FunctionIndex.NORM_DIST:
                    return new Function("NORM.DIST", "4-4-V-V-V");
                case FunctionIndex.NORM_S_DIST:
                    return new Function("NORM.S.DIST", "2-2-V-V-V");
                case FunctionIndex.NORM_INV:
                    return new Function("NORM.INV", "3-3-V-V-V");
                case FunctionIndex.NORM_S_INV:
                    return new Function("NORM.S.INV", "1-1-V-V-V");
                case FunctionIndex.BETA_DIST:
                    return new Function("BETA.DIST", "4-6-V-V-V");
                case FunctionIndex.BETA_INV:
                    return new Function("BETA.INV", "3-5-V-V-V");
                case FunctionIndex.BINOM_DIST:
                    return new Function("BINOM.DIST", "4-4-V-V-V");
                case FunctionIndex.BINOM_INV:
                    return new Function("BINOM.INV", "3-3-V-V-V");
                case FunctionIndex.CHISQ_DIST:
                    return new Function("CHISQ.DIST", "3-3-V-V-V");
                case FunctionIndex.CHISQ_DIST_RT:
                    return new Function("CHISQ.DIST.RT", "2-2-V-V-V");
                case FunctionIndex.CHISQ_INV:
                    return new Function("CHISQ.INV", "2-2-V-V-V");
                case FunctionIndex.CHISQ_INV_RT:
                    return new Function("CHISQ.INV.RT", "2-2-V-V-V");
                case FunctionIndex.CHISQ_TEST:
                    return new Function("CHISQ.TEST", "2-2-V-V-V");
                case FunctionIndex.CONFIDENCE_NORM:
                    return new Function("CONFIDENCE.NORM", "3-3-V-V-V");
                case FunctionIndex.CONFIDENCE_T:
                    return new Function("CONFIDENCE.T", "3-3-V-V-V");
                case FunctionIndex.COVARIANCE_P:
                    return new Function("COVARIANCE.P", "2-2-V-A-A");
                case FunctionIndex.COVARIANCE_S:
                    return new Function("COVARIANCE.S", "2-2-V-A-A");
                case FunctionIndex.F_DIST:
                    return new Function("F.DIST", "4-4-V-V-V");
                case FunctionIndex.F_DIST_RT:
                    return new Function("F.DIST.RT", "3-3-V-V-V");
                case FunctionIndex.F_INV:
                    return new Function("F.INV", "3-3-V-V-V");
                case FunctionIndex.F_INV_RT:
                    return new Function("F.INV.RT", "3-3-V-V-V");
                case FunctionIndex.F_TEST:
                    return new Function("F.TEST", "2-2-V-A-A");
                case FunctionIndex.GAMMA_DIST:
                    return new Function("GAMMA.DIST", "4-4-V-V-V");
                case FunctionIndex.GAMMA_INV:
                    return new Function("GAMMA.INV", "3-3-V-V-V");
                case FunctionIndex.HYPGEOM_DIST:
                    return new Function("HYPGEOM.DIST", "5-5-V-V-V");
                case FunctionIndex.LOGNORM_DIST:
                    return new Function("LOGNORM.DIST", "4-4-V-V-V");
                case FunctionIndex.LOGNORM_INV:
                    return new Function("LOGNORM.INV", "3-3-V-V-V");
                case FunctionIndex.MODE_MULT:
                    return new Function("MODE.MULT", "1-255-V-A-A");
                case FunctionIndex.MODE_SNGL:
                    return new Function("MODE.SNGL", "1-255-V-A-A");
                case FunctionIndex.NEGBINOM_DIST:
                    return new Function("NEGBINOM.DIST", "4-4-V-V-V");
                case FunctionIndex.PERCENTRANK_INC:
                    return new Function("PERCENTRANK.INC", "2-3-V-RV-AV");
                case FunctionIndex.PERCENTRANK_EXC:
                    return new Function("PERCENTRANK.EXC", "2-3-V-RV-AV");
                case FunctionIndex.POISSON_DIST:
                    return new Function("POISSON.DIST", "3-3-V-V-V");
                case FunctionIndex.RANK_AVG:
                    return new Function("RANK.AVG", "2-3-V-VRV-VAV");
                case FunctionIndex.RANK_EQ:
                    return new Function("RANK.EQ", "2-3-V-VRV-VAV");
                case FunctionIndex.T_DIST:
                    return new Function("T.DIST", "3-3-V-V-V");
                case FunctionIndex.T_DIST_2T:
                    return new Function("T.DIST.2T", "2-2-V-V-V");
                case FunctionIndex.T_DIST_RT:
                    return new Function("T.DIST.RT", "2-2-V-V-V");
                case FunctionIndex.T_INV:
                    return new Function("T.INV", "2-2-V-V-V");
                case FunctionIndex.T_INV_2T:
                    return new Function("T.INV.2T", "2-2-V-V-V");
                case FunctionIndex.T_TEST:
                    return new Function("T.TEST", "4-4-V-AAV-AAV");
                case FunctionIndex.VAR_P:
                    return new Function("VAR.P", "1-255-V-R-A");
                case FunctionIndex.VAR_S:
                    return new Function("VAR.S", "1-255-V-R-A");
                case FunctionIndex.WEIBULL_DIST:
                    return new Function("WEIBULL.DIST", "4-4-V-V-V");
                case FunctionIndex.Z_TEST:
                    return new Function("Z.TEST", "2-3-V-RV-AV");
                case FunctionIndex.GAMMALN_PRECISE:
                    return new Function("GAMMALN.PRECISE", "1-1-V-V-V");
                case FunctionIndex.ISOWEEKNUM:
                    return new Function("ISOWEEKNUM", "1-1-V-V-V");
                case FunctionIndex.FORMULATEXT:
                    return new Function("FORMULATEXT", "1-1-V-R-V");
                case FunctionIndex.MAXIFS:
                    return new Function("MAXIFS", "3-255-V-RRV-AAV-2");
                case FunctionIndex.MINIFS:
                    return new Function("MINIFS", "3-255-V-RRV-AAV-2");
                case FunctionIndex.IFS:
                    return new Function("IFS", "2-255-V-VR-VA-2");
                case FunctionIndex.SWITCH:
                    return new Function("SWITCH", "3-255-V-RV-V");
                case FunctionIndex.CONCAT:
                    return new Function("CONCAT", "1-255-V-R-A");
                case FunctionIndex.TEXTJOIN:
                    return new Function("TEXTJOIN", "3-255-V-VVR-VVA");
                case FunctionIndex.ISFORMULA:
                    return new Function("ISFORMULA", "1-1-V-R-V");
                case FunctionIndex.CEILING_PRECISE:
                    return new Function("CEILING.PRECISE", "1-2-V-V-V");
                case FunctionIndex.CEILING_MATH:
                    return new Function("CEILING.MATH", "1-3-V-V-V");
                case FunctionIndex.NUMBERVALUE:
                    return new Function("NUMBERVALUE", "1-3-V-V-V");
                case FunctionIndex.UNICHAR:
                    return new Function("UNICHAR", "1-1-V-V-V");
                case FunctionIndex.UNICODE:
                    return new Function("UNICODE", "1-1-V-V-V");
                case FunctionIndex.STDEV_P:
                    return new Function("STDEV.P", "1-255-V-R-A");
                case FunctionIndex.STDEV_S:
                    return new Function("STDEV.S", "1-255-V-R-A");
                case FunctionIndex.FLOOR_MATH:
                    return new Function("FLOOR.MATH", "1-3-V-V-V");
                case FunctionIndex.SHEET:
                    return new Function("SHEET", "0-1-V-R-A");
                case FunctionIndex.SHEETS:
                    return new Function("SHEETS", "0-1-V-R-A");
                case FunctionIndex.SEQUENCE:
                    return new Function("SEQUENCE", "1-4-A-V-A");
                case FunctionIndex.UNIQUE:
                    return new Function("UNIQUE", "1-3-A-RV-AV");
                case FunctionIndex.RANDARRAY:
                    return new Function("RANDARRAY", "0-5-A-V-A");
                case FunctionIndex.SORTBY:
                    return new Function("SORTBY", "2-255-A-RRV-A");
                case FunctionIndex.XLOOKUP:
                    return new Function("XLOOKUP", "3-6-R-VA-VA");
                case FunctionIndex.XMATCH:
                    return new Function("XMATCH", "2-4-A-VR-VA");
                case FunctionIndex.CHOOSEROWS:
                    return new Function("CHOOSEROWS", "2-255-A-RV-AV");
                case FunctionIndex.CHOOSECOLS:
                    return new Function("CHOOSECOLS", "2-255-A-RV-AV");
                case FunctionIndex.TOROW:
                    return new Function("TOROW", "1-3-A-A-A");
                case FunctionIndex.TOCOL:
                    return new Function("TOCOL", "1-3-A-A-A");
                case FunctionIndex.HSTACK:
                    return new Function("HSTACK", "1-255-A-R-A");
                case FunctionIndex.VSTACK:
                    return new Function("VSTACK", "1-255-A-R-A");
                case FunctionIndex.DROP:
                    return new Function("DROP", "2-3-A-RV-AV");
                case FunctionIndex.LAMBDA:
                    return new Function("LAMBDA", "1-254-R-A-A");
                case FunctionIndex.LET:
                    return new Function("LET", "3-253-R-A-A");
                case FunctionIndex.SCAN:
                    return new Function("SCAN", "3-3-V-VRV-A");
                case FunctionIndex.MAP:
                    return new Function("MAP", "2-254-V-A-A");
                case FunctionIndex.MAKEARRAY:
                    return new Function("MAKEARRAY", "3-3-A-V-V");
                case FunctionIndex.BYROW:
                    return new Function("BYROW", "1-2-V-A-V");
                case FunctionIndex.BYCOL:
                    return new Function("BYCOL", "1-2-V-A-V");
                case FunctionIndex.ENCODEURL:
                    return new Function("ENCODEURL", "1-1-V-V-V");
                case FunctionIndex.TEXTBEFORE:
                    return new Function("TEXTBEFORE", "2-6-V-V-V");
                case FunctionIndex.TEXTAFTER:
                    return new Function("TEXTAFTER", "2-6-V-V-V");
                case FunctionIndex.TEXTSPLIT:
                    return new Function("TEXTSPLIT", "2-6-A-VAAV-VAAV");
                case FunctionIndex.VALUETOTEXT:
                    return new Function("VALUETOTEXT", "1-2-V-V-V");
                case FunctionIndex.ARRAYTOTEXT:
                    return new Function("ARRAYTOTEXT", "1-2-V-AV-AV");
                case FunctionIndex.XOR:
                    return new Function("XOR", "1-255-V-R-A");
                case FunctionIndex.SINGLE:
                    return new Function("SINGLE", "1-1-V-V-V");
                case FunctionIndex.ANCHORARRAY:
                    return new Function("ANCHORARRAY", "1-1-R-R-R");
                // Returns FILTER, matching the table entry that maps FILTER to this member.
                case FunctionIndex.SPECIAL_BASE_XLWS:
                    return new Function("FILTER", "2-3-A-RA-A");
                case FunctionIndex.SORT:
                    return new Function("SORT", "1-4-A-RV-A");
                case FunctionIndex.STOCKHISTORY:
                    return new Function("STOCKHISTORY", "2-6-A-VV-A");

                //no more function
                default:
                    // Any index without a case above returns null. GetFunction(int) stores that
                    // null in the slot, so the switch runs again on each later request for it.
                    return null;
            }
        }
        /// <summary>
        /// Builds the functions for macro indexes, reached from GetFunction(int) only when bit
        /// 0x8000 is set. Each listed index gets a new instance from CreateUnknownFunction under
        /// its name, with that method's generic parameter key, and GetFunction(int) then caches it.
        /// None of these names is a table key, so their Index reports USER_DEFINED and
        /// GetFunction(string) cannot find them.
        /// </summary>
        private static Function CreateMacro(FunctionIndex index)
        {
            switch (index)
            {
                case FunctionIndex.RUN:
                    return CreateUnknownFunction("RUN");
                case FunctionIndex.COPY:
                    return CreateUnknownFunction("COPY");
                case FunctionIndex.DEFINE_NAME:
                    return CreateUnknownFunction("DEFINE.NAME");
                case FunctionIndex.SELECT:
                    return CreateUnknownFunction("SELECT");
                case FunctionIndex.ALERT:
                    return CreateUnknownFunction("ALERT");
                case FunctionIndex.FORMAT_SIZE:
                    return CreateUnknownFunction("FORMAT.SIZE");
                case FunctionIndex.WORKBOOK_SELECT:
                    return CreateUnknownFunction("WORKBOOK.SELECT");
                case FunctionIndex.WORKBOOK_HIDE:
                    return CreateUnknownFunction("WORKBOOK.HIDE");
                case FunctionIndex.WORKBOOK_UNHIDE:
                    return CreateUnknownFunction("WORKBOOK.UNHIDE");
                case FunctionIndex.SHOW_DIALOG:
                    return CreateUnknownFunction("SHOW.DIALOG");
            }
            // Unlisted macro indexes give null, which GetFunction(int) does not cache.
            return null;
        }
        #endregion

        #region test code
        //test reference 
        internal static void TestFunctions()
        {
            // Walks every index in the name table and builds each function through the cache,
            // logging the names of those whose parameter description gives a reference result.
            // Because it goes through GetFunction(int), one call creates and caches an instance
            // for every table entry. WIDECHAR appears twice among the values, so DBCS is checked
            // twice.
            foreach (FunctionIndex index in m_NameToIndex.Values)
            {
                // f is used without a null check, so the loop finishes only if every table value
                // has a case in CreateFunction.
                Function f = GetFunction((int)index);
                // Only the return mode is compared with RefMode.Reference; argument modes are not
                // examined.
                if (f.ParamProperties.ReturnRefMode == RefMode.Reference)
                    Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(f.Name);
            }
        }

        #endregion
    }
}
