/*
 * Turns parsed formula nodes (FormulaNode2) into binary token bytes. CompileToken dispatches on
 * each node's kind and text: it copies a FunctionTemplates sequence, encodes a literal, array
 * constant or operand, or looks the name up in a static table of argument limits and function
 * indices. Operands flow through EncodeOperand into cell, area, 3D-area, bar-separated, bracketed
 * or defined-name encoders, and anything that fails to parse as a cell usually falls back to a
 * defined-name token. Variable-length payloads such as array constants go to the inherited list
 * aafd, and their length is added to aafc. The inherited flags aafl, aafm, aafn and aafp change
 * which token variants are written. For most tokens, Reference, Value and Array requests differ
 * only by steps of 0x20 in the first byte, e.g. 0x24, 0x44, 0x64.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Aspose.Cells;

/// <summary>
/// Sealed subclass of FormulaCompilerBase with no instance fields of its own. Workbook state,
/// positions and flags come from inherited members (aafe, aafh, aaff, aafg, aafc, aafd and the
/// aafl/aafm/aafn/aafp accessors). CompileToken is the per-node entry point; the other overrides
/// supply function descriptors and numeric range parsing to the base.
/// </summary>
internal sealed class FormulaCompiler : FormulaCompilerBase
{
    /// <summary>
    /// Upper bound that means unlimited: no list can hold more than int.MaxValue items, so for
    /// these entries CheckArgumentCount only enforces the minimum.
    /// </summary>
    private const int AnyCount = int.MaxValue;

    /// <summary>
    /// Built once by the static initializer. Keys are the strings StringTable.xjd returns, compared
    /// with the default ordinal, case-sensitive comparer, so the node text must match exactly.
    /// Dictionary.Add throws on a repeated key, which would make the type initializer fail and
    /// leave the whole class unusable, so every key in CreateFunctionTable must stay distinct.
    /// </summary>
    private static readonly Dictionary<string, FunctionEntry> FunctionTable = CreateFunctionTable();

    /// <summary>
    /// Only forwards the worksheet collection to the base; any workbook state these methods read
    /// comes from inherited members.
    /// </summary>
    internal FormulaCompiler(Aspose.Cells.WorksheetCollection c) : base(c)
    {
    }

    /// <summary>
    /// Unconditionally true for this compiler; no formula or flag changes it.
    /// </summary>
    internal override bool IsSharedFormulaAllowed
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Immutable row of FunctionTable: CompileToken reads it to validate a function's argument list
    /// and to choose between the counted and the fixed token layout.
    /// </summary>
    private sealed class FunctionEntry
    {
        /// <summary>
        /// When true, a node whose argument list (alry()) is null passes CheckArgumentCount; when
        /// false, a null list throws.
        /// </summary>
        internal readonly bool AllowNullArguments;
        /// <summary>
        /// Inclusive bounds on the argument count; MaxArguments is AnyCount for open-ended lists.
        /// </summary>
        internal readonly int MinArguments;
        internal readonly int MaxArguments;
        /// <summary>
        /// Written as a 16-bit value into the function token: bytes 1–2 in the fixed layout, bytes
        /// 2–3 in the counted layout.
        /// </summary>
        internal readonly ushort FunctionIndex;
        /// <summary>
        /// Selects EncodeVarFunction (4 bytes, with an argument count byte) instead of
        /// EncodeFixedFunction (3 bytes, no count).
        /// </summary>
        internal readonly bool IsVariable;
        /// <summary>
        /// When set, CompileToken calls aafn(true) after the token is encoded; only AddVariable can
        /// set it.
        /// </summary>
        internal readonly bool IsVolatile;
        /// <summary>
        /// Only AddFixed can set it. CompileToken then builds one extra Reference node when exactly
        /// one argument is present, before the count check runs.
        /// </summary>
        internal readonly bool AddsDefaultArgument;

        internal FunctionEntry(bool allowNullArguments, int minArguments, int maxArguments, ushort functionIndex,
            bool isVariable, bool isVolatile, bool addsDefaultArgument)
        {
            AllowNullArguments = allowNullArguments;
            MinArguments = minArguments;
            MaxArguments = maxArguments;
            FunctionIndex = functionIndex;
            IsVariable = isVariable;
            IsVolatile = isVolatile;
            AddsDefaultArgument = addsDefaultArgument;
        }
    }

    /// <summary>
    /// Registers a fixed-layout entry. IsVariable and IsVolatile are always false here, so the
    /// argument count of a fixed entry is checked but never written into its 3-byte token.
    /// </summary>
    private static void AddFixed(Dictionary<string, FunctionEntry> table, int key, bool allowNull, int min, int max,
        ushort index, bool addsDefaultArgument = false)
    {
        table.Add(StringTable.xjd(key), new FunctionEntry(allowNull, min, max, index, false, false, addsDefaultArgument));
    }

    /// <summary>
    /// Registers a counted-layout entry whose token records the argument count. AddsDefaultArgument
    /// is always false here, and isVolatile defaults to false.
    /// </summary>
    private static void AddVariable(Dictionary<string, FunctionEntry> table, int key, bool allowNull, int min, int max,
        ushort index, bool isVolatile = false)
    {
        table.Add(StringTable.xjd(key), new FunctionEntry(allowNull, min, max, index, true, isVolatile, false));
    }

    /// <summary>
    /// Each call adds one name with its null policy, inclusive argument range and function index.
    /// Several names share an index: three keys map to 12 and three to 193, so those names compile
    /// to identical tokens. Names absent from this table reach CompileFunction or the operand path
    /// instead.
    /// </summary>
    private static Dictionary<string, FunctionEntry> CreateFunctionTable()
    {
        Dictionary<string, FunctionEntry> table = new Dictionary<string, FunctionEntry>();

        AddFixed(table, -301464550, false, 1, 1, 24);
        AddFixed(table, -301464196, false, 1, 1, 99);
        AddFixed(table, -301458864, false, 1, 1, 233);
        AddVariable(table, -301453083, true, 0, AnyCount, 219);
        AddFixed(table, -301457554, false, 1, 1, 214);
        AddFixed(table, -301464313, false, 1, 1, 98);
        AddFixed(table, -301458844, false, 1, 1, 232);
        AddVariable(table, -301458979, false, 1, AnyCount, 36);
        // Index 18 is registered twice under different keys, once counted and once fixed, both
        // with exactly one argument; the key used decides whether the token carries a count byte.
        AddVariable(table, -301457564, false, 1, 1, 18);
        AddFixed(table, -301464360, false, 1, 1, 18);
        AddFixed(table, -301464309, false, 2, 2, 97);
        AddFixed(table, -301458868, false, 1, 1, 234);
        AddVariable(table, -301457577, false, 1, AnyCount, 269);
        AddVariable(table, -301459372, false, 1, AnyCount, 5);
        AddVariable(table, -301457455, false, 1, AnyCount, 361);
        AddVariable(table, -301457479, false, 3, 5, 270);
        AddVariable(table, -301457494, false, 3, 5, 272);
        AddFixed(table, -301458520, false, 4, 4, 273);
        AddVariable(table, -301457712, false, 1, 2, 125);
        AddFixed(table, -301458536, false, 2, 2, 288);
        AddFixed(table, -301464219, false, 1, 1, 111);
        AddFixed(table, -301458550, false, 2, 2, 274);
        AddFixed(table, -301458556, false, 2, 2, 275);
        AddFixed(table, -301457598, false, 2, 2, 306);
        AddVariable(table, -301449656, false, 2, AnyCount, 100);
        AddFixed(table, -301458244, false, 1, 1, 162);
        AddFixed(table, -301458264, false, 1, 1, 121);
        AddVariable(table, -301459030, true, 0, 1, 9);
        AddFixed(table, -301464279, false, 1, 1, 77);
        AddFixed(table, -301458267, false, 2, 2, 276);
        AddVariable(table, -301457514, false, 1, AnyCount, 336);
        AddFixed(table, -301458288, false, 3, 3, 277);
        AddFixed(table, -301458620, false, 2, 2, 307);
        AddFixed(table, -301464332, false, 1, 1, 16);
        AddFixed(table, -301458830, false, 1, 1, 230);
        AddVariable(table, -301458954, false, 1, AnyCount, 0);
        AddVariable(table, -301458974, false, 1, AnyCount, 169);
        AddFixed(table, -301459418, false, 1, 1, 347);
        AddFixed(table, -301459404, false, 2, 2, 346);
        AddFixed(table, -301458297, false, 2, 2, 308);
        AddFixed(table, -301458189, false, 3, 3, 278);
        AddFixed(table, -301464147, false, 3, 3, 65);
        AddFixed(table, -301463734, false, 3, 3, 351);
        AddFixed(table, -301463740, false, 1, 1, 352);
        AddFixed(table, -301458709, false, 1, 1, 140);
        AddFixed(table, -301458205, false, 3, 3, 42);
        AddVariable(table, -301457811, false, 2, 3, 220);
        AddFixed(table, -301458212, false, 3, 3, 40);
        AddFixed(table, -301458225, false, 3, 3, 199);
        AddFixed(table, -301464180, false, 1, 1, 67);
        AddVariable(table, -301458375, false, 4, 5, 247);
        AddVariable(table, -301457715, false, 4, 5, 144);
        AddFixed(table, -301458384, false, 3, 3, 235);
        AddFixed(table, -301459398, false, 1, 1, 343);
        AddVariable(table, -301458387, false, 0, AnyCount, 318);
        AddFixed(table, -301458407, false, 3, 3, 44);
        AddFixed(table, -301458410, false, 3, 3, 43);
        AddVariable(table, -301457915, false, 1, 2, 204);
        AddFixed(table, -301458429, false, 3, 3, 189);
        AddFixed(table, -301458308, false, 3, 3, 45);
        AddFixed(table, -301458321, false, 3, 3, 195);
        AddFixed(table, -301458343, false, 3, 3, 41);
        AddFixed(table, -301458346, false, 3, 3, 47);
        AddFixed(table, -301458365, false, 3, 3, 196);
        AddFixed(table, -301457985, false, 1, 1, 261);
        AddFixed(table, -301458441, false, 1, 1, 279);
        AddFixed(table, -301464242, false, 2, 2, 117);
        AddFixed(table, -301464519, false, 1, 1, 21);
        AddFixed(table, -301458452, false, 3, 3, 280);
        AddFixed(table, -301458002, false, 1, 1, 184);
        // Zero-argument entry with allowNull true: the name compiles even when the node has no
        // argument list at all, while a non-empty list is rejected.
        AddFixed(table, -301351972, true, 0, 0, 35);
        AddFixed(table, -301458468, false, 3, 3, 281);
        AddFixed(table, -301458488, false, 3, 3, 282);
        AddVariable(table, -301457701, false, 2, 3, 124);
        AddVariable(table, -301458021, false, 2, 3, 205);
        AddVariable(table, -301459057, false, 1, 3, 14);
        AddFixed(table, -301458491, false, 2, 2, 285);
        AddFixed(table, -301459273, false, 3, 3, 309);
        AddFixed(table, -301458504, false, 2, 2, 252);
        AddFixed(table, -301458025, false, 2, 2, 310);
        AddVariable(table, -301459186, false, 3, 5, 57);
        AddFixed(table, -301458639, false, 4, 4, 286);
        AddFixed(table, -301458655, false, 3, 3, 287);
        AddFixed(table, -301458045, false, 1, 1, 271);
        AddVariable(table, -301457500, false, 0, AnyCount, 319);
        AddVariable(table, -301457923, false, 2, AnyCount, 358);
        AddVariable(table, -301457950, false, 0, AnyCount, 320);
        AddVariable(table, -301457753, false, 3, 4, 101);
        AddFixed(table, -301464093, false, 1, 1, 71);
        AddVariable(table, -301457439, false, 1, 2, 359);
        AddFixed(table, -301457956, false, 4, 4, 289);
        AddVariable(table, -301449647, false, 2, 3, 1);
        AddVariable(table, -301449627, false, 2, 4, 29);
        // The trailing true makes this entry volatile, so compiling it sets aafn(true); the same
        // holds for the entry with index 78.
        AddVariable(table, -301457861, false, 1, 2, 148, true);
        AddVariable(table, -301457982, false, 1, 1, 244);
        AddFixed(table, -301464560, false, 1, 1, 25);
        AddFixed(table, -301458113, false, 2, 2, 311);
        AddVariable(table, -301457868, false, 4, 6, 167);
        AddVariable(table, -301459099, false, 1, 2, 62);
        AddFixed(table, -301458695, false, 1, 1, 129);
        AddFixed(table, -301458783, false, 1, 1, 126);
        AddFixed(table, -301458129, false, 1, 1, 198);
        AddFixed(table, -301464427, false, 1, 1, 3);
        AddFixed(table, -301464424, false, 1, 1, 2);
        AddFixed(table, -301458881, false, 1, 1, 190);
        AddFixed(table, -301458808, false, 1, 1, 128);
        AddFixed(table, -301458145, false, 4, 4, 350);
        AddFixed(table, -301464215, false, 1, 1, 105);
        AddFixed(table, -301458787, false, 1, 1, 127);
        AddVariable(table, -301458165, false, 0, AnyCount, 322);
        AddFixed(table, -301459320, false, 2, 2, 325);
        AddVariable(table, -301457789, false, 1, 2, 115);
        AddVariable(table, -301458176, false, 1, 2, 208);
        AddFixed(table, -301464486, false, 1, 1, 32);
        AddFixed(table, -301458052, false, 1, 1, 211);
        AddVariable(table, -301459006, false, 1, 4, 49);
        // Fixed layout with an unbounded range and null allowed: any number of arguments,
        // including none, passes, and no count is recorded in the 3-byte token. The entries with
        // indices 131 and 10 behave the same way.
        AddFixed(table, -301464521, true, 0, AnyCount, 22);
        AddVariable(table, -301458071, false, 1, 2, 109);
        AddFixed(table, -301464530, false, 1, 1, 23);
        AddFixed(table, -301458073, false, 3, 3, 290);
        AddFixed(table, -301458091, false, 3, 3, 291);
        AddVariable(table, -301459159, false, 1, 4, 51);
        AddFixed(table, -301458112, false, 3, 3, 292);
        AddVariable(table, -301458949, false, 2, 3, 28);
        AddFixed(table, -301460811, false, 1, 1, 112);
        AddVariable(table, -301459117, false, 2, 3, 64);
        AddVariable(table, -301459012, false, 1, AnyCount, 7);
        AddVariable(table, -301457470, false, 1, AnyCount, 362);
        AddVariable(table, -301457825, false, 1, AnyCount, 227);
        AddVariable(table, -301460831, false, 1, 1, 163);
        AddVariable(table, -301460845, false, 1, 1, 164);
        AddFixed(table, -301464468, false, 3, 3, 31);
        AddFixed(table, -301460852, false, 3, 3, 210);
        AddVariable(table, -301459386, false, 1, AnyCount, 6);
        AddVariable(table, -301457601, false, 1, AnyCount, 363);
        AddFixed(table, -301464104, false, 1, 1, 72);
        AddFixed(table, -301460743, false, 3, 3, 61);
        AddFixed(table, -301460746, false, 2, 2, 165);
        AddFixed(table, -301464134, false, 2, 2, 39);
        AddVariable(table, -301460766, false, 0, AnyCount, 330);
        AddFixed(table, -301464070, false, 1, 1, 68);
        AddFixed(table, -301460769, true, 0, AnyCount, 131);
        AddFixed(table, -301464441, true, 0, AnyCount, 10);
        AddFixed(table, -301458670, false, 4, 4, 293);
        AddFixed(table, -301458685, false, 1, 1, 294);
        AddFixed(table, -301458573, false, 3, 3, 295);
        AddFixed(table, -301458579, false, 1, 1, 296);
        AddFixed(table, -301464500, false, 1, 1, 38);
        AddFixed(table, -301464122, true, 0, 0, 74);
        AddFixed(table, -301460777, false, 2, 2, 353);
        AddVariable(table, -301459195, false, 3, 5, 58);
        AddVariable(table, -301459035, false, 2, AnyCount, 11);
        AddFixed(table, -301460796, false, 1, 1, 298);
        AddVariable(table, -301457735, false, 3, 5, 78, true);
        AddVariable(table, -301458997, false, 1, AnyCount, 37);
        AddFixed(table, -301459296, false, 2, 2, 312);
        AddFixed(table, -301459216, false, 2, 2, 328);
        AddVariable(table, -301460942, false, 2, 3, 329);
        AddFixed(table, -301460960, false, 2, 2, 299);
        AddFixed(table, -301460973, false, 1, 1, 360);
        AddFixed(table, -301464363, true, 0, 0, 19);
        AddVariable(table, -301459086, false, 3, 5, 59);
        AddFixed(table, -301458594, false, 3, 3, 300);
        AddFixed(table, -301459236, false, 2, 2, 337);
        AddVariable(table, -301457887, false, 4, 6, 168);
        AddVariable(table, -301460980, false, 3, 4, 317);
        AddVariable(table, -301406662, false, 1, AnyCount, 183);
        AddFixed(table, -301460871, true, 1, 1, 114);
        AddVariable(table, -301459177, false, 3, 5, 56);
        AddFixed(table, -301460876, false, 2, 2, 327);
        AddFixed(table, -301459256, false, 1, 1, 342);
        AddFixed(table, -301464166, true, 0, 0, 63);
        AddVariable(table, -301457808, false, 2, 3, 216);
        AddVariable(table, -301459096, false, 3, 6, 60);
        AddFixed(table, -301458761, false, 4, 4, 119);
        AddFixed(table, -301460891, false, 4, 4, 207);
        AddFixed(table, -301464457, false, 2, 2, 30);
        AddVariable(table, -301457672, false, 1, 2, 116);
        AddVariable(table, -301460906, false, 1, 2, 209);
        AddVariable(table, -301460927, false, 1, 2, 354);
        // The trailing true on this and the next two two-argument entries enables the extra second
        // argument that CompileToken builds when only one is given.
        AddFixed(table, -301464453, false, 2, 2, 27, true);
        AddFixed(table, -301458919, false, 2, 2, 213, true);
        AddFixed(table, -301458897, false, 2, 2, 212, true);
        AddVariable(table, -301453073, true, 0, 1, 8);
        AddFixed(table, -301464260, false, 1, 1, 76);
        AddFixed(table, -301459310, false, 2, 2, 313);
        AddVariable(table, -301457740, false, 2, 3, 82);
        AddVariable(table, -301460547, false, 2, 3, 206);
        AddFixed(table, -301464117, false, 1, 1, 73);
        AddFixed(table, -301464562, false, 1, 1, 26);
        AddFixed(table, -301464322, false, 1, 1, 15);
        AddFixed(table, -301458939, false, 1, 1, 229);
        AddVariable(table, -301460561, false, 0, AnyCount, 323);
        AddFixed(table, -301458741, false, 3, 3, 142);
        AddFixed(table, -301459324, false, 2, 2, 326);
        AddFixed(table, -301464372, false, 1, 1, 20);
        AddFixed(table, -301460572, false, 3, 3, 297);
        // These three keys share index 12 with identical limits, so any of the three names yields
        // the same token.
        AddVariable(table, -301459053, false, 1, AnyCount, 12);
        AddVariable(table, -301461439, false, 1, AnyCount, 12);
        AddVariable(table, -301461069, false, 1, AnyCount, 12);
        AddVariable(table, -301460598, false, 1, AnyCount, 366);
        AddVariable(table, -301457890, false, 1, AnyCount, 193);
        AddVariable(table, -301461081, false, 1, AnyCount, 193);
        AddVariable(table, -301461103, false, 1, AnyCount, 193);
        AddVariable(table, -301457612, false, 1, AnyCount, 364);
        AddFixed(table, -301460603, false, 2, 2, 314);
        AddVariable(table, -301457676, false, 3, 4, 120);
        AddVariable(table, -301457532, false, 2, AnyCount, 344);
        AddVariable(table, -301457846, false, 1, AnyCount, 228);
        AddVariable(table, -301457419, false, 2, 3, 345);
        // The only entry with a finite upper bound above 6: 0 to 30 arguments, with a null list
        // allowed.
        AddVariable(table, -301460495, true, 0, 30, 321);
        AddFixed(table, -301460499, false, 2, 2, 304);
        AddFixed(table, -301460514, false, 2, 2, 305);
        AddFixed(table, -301460529, false, 2, 2, 303);
        AddFixed(table, -301458751, false, 4, 4, 143);
        AddFixed(table, -301460679, false, 1, 1, 130);
        AddFixed(table, -301464350, false, 1, 1, 17);
        AddFixed(table, -301458833, false, 1, 1, 231);
        AddFixed(table, -301458616, false, 3, 3, 301);
        AddFixed(table, -301464144, false, 2, 2, 48);
        AddFixed(table, -301464169, false, 3, 3, 66);
        AddFixed(table, -301458725, false, 1, 1, 141);
        AddFixed(table, -301459225, false, 2, 2, 332);
        AddFixed(table, -301458935, true, 0, 0, 221);
        AddFixed(table, -301464293, false, 1, 1, 83);
        AddVariable(table, -301459139, false, 1, 4, 50);
        AddFixed(table, -301458758, false, 1, 1, 118);
        AddFixed(table, -301460687, false, 2, 2, 331);
        AddFixed(table, -301351961, true, 0, 0, 34);
        AddVariable(table, -301457911, false, 1, 2, 197);
        AddFixed(table, -301460702, false, 4, 4, 316);
        AddFixed(table, -301453292, false, 1, 1, 86);
        AddFixed(table, -301464238, false, 1, 1, 113);
        AddFixed(table, -301464496, false, 1, 1, 33);
        AddVariable(table, -301460706, false, 1, AnyCount, 46);
        AddVariable(table, -301460716, false, 1, AnyCount, 367);
        AddVariable(table, -301460735, false, 1, AnyCount, 194);
        AddVariable(table, -301460610, false, 1, AnyCount, 365);
        AddVariable(table, -301460630, false, 1, AnyCount, 222);
        AddVariable(table, -301457775, false, 3, 4, 102);
        AddVariable(table, -301459121, false, 1, 2, 70);
        AddVariable(table, -301460640, false, 4, 4, 302);
        AddFixed(table, -301460654, false, 1, 1, 215);
        AddFixed(table, -301464074, false, 1, 1, 69);
        AddVariable(table, -301460669, false, 2, 3, 324);

        return table;
    }

    /// <summary>
    /// Validates a node's argument list against an entry's limits and throws CellsException
    /// (Formula, message aafb) on any mismatch. A null list is judged only by allowNull, not by
    /// min. A non-null empty list counts as zero, so with min 1 it throws. Example: min 1, max 2
    /// and three arguments gives 3 &gt; 2, which throws.
    /// </summary>
    private static void CheckArgumentCount(FormulaNode2 c, bool allowNull, int min, int max)
    {
        if (c.alry() == null)
        {
            if (!allowNull)
            {
                throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
            }

            return;
        }

        int count = c.alry().Count;

        if (count < min || count > max)
        {
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }
    }

    /// <summary>
    /// Maps each of seven fixed strings to its one-byte code by exact, case-sensitive comparison.
    /// Any other text, including null (== against a string is then false), yields -1, which callers
    /// read as "not one of these literals".
    /// </summary>
    private static int GetErrorCode(string text)
    {
        if (text == StringTable.xjd(-301374352))
        {
            return 0x00;
        }

        if (text == StringTable.xjd(-301374453))
        {
            return 0x07;
        }

        if (text == StringTable.xjd(-301395481))
        {
            return 0x0f;
        }

        if (text == StringTable.xjd(-301374369))
        {
            return 0x17;
        }

        if (text == StringTable.xjd(-301374459))
        {
            return 0x1d;
        }

        if (text == StringTable.xjd(-301374365))
        {
            return 0x24;
        }

        if (text == StringTable.xjd(-301372023))
        {
            return 0x2a;
        }

        return -1;
    }

    /// <summary>
    /// Encodes one element of an array constant into a tagged record for CompileToken's array
    /// branch: 0x01 for a string (16-bit length, then UTF-16), 0x04 for an error (5 bytes, code in
    /// byte 1), 0x00 for a number (8-byte double), 0x02 for the two paired strings (byte 1 is 1 or
    /// 0). The checks are an else-if chain, so text starting with a quote is always a string, even
    /// if its content looks numeric.
    /// </summary>
    private void EncodeConstant(FormulaNode2 c)
    {
        string txt = c.alrv();

        // Null or empty text becomes an empty string record: tag 0x01 followed by a zero 16-bit
        // length.
        if (string.IsNullOrEmpty(txt))
        {
            c.alru(new byte[3]);
            c.alsa()[0] = 0x01;

            return;
        }

        if (txt[0] == '"')
        {
            // Drops the first and last characters, so quoted text needs at least two characters.
            // Example: "ab" in quotes becomes ab and is encoded by the string path at the end; two
            // bare quotes become the empty record.
            txt = txt.Substring(1, txt.Length - 2);

            if (txt.Length == 0)
            {
                c.alru(new byte[3]);
                c.alsa()[0] = 0x01;

                return;
            }
        }
        else if (AlignmentCode.les(txt))
        {
            // Error record: 5 bytes with the code in byte 1. When GetErrorCode returns -1 the code
            // byte stays 0, and bytes 2–4 are always zero.
            c.alru(new byte[5]);
            c.alsa()[0] = 0x04;

            int code = GetErrorCode(txt);

            if (code != -1)
            {
                c.alsa()[1] = (byte)code;
            }

            return;
        }
        else if (DoubleFormatter.stu(txt))
        {
            // stu decides whether this branch runs; the parse then uses the invariant culture, so
            // '.' is the decimal separator whatever the thread culture is.
            double d = double.Parse(txt, CultureInfo.InvariantCulture);
            c.alru(new byte[9]);
            c.alsa()[0] = 0x00;
            // The record is tag 0x00 plus the 8 bytes BitConverter produces for the double, in
            // host byte order.
            Array.Copy(BitConverter.GetBytes(d), 0, c.alsa(), 1, 8);

            return;
        }
        else if (txt.ToUpper().Equals(StringTable.xjd(-301351961)))
        {
            c.alru(new byte[2]);
            c.alsa()[0] = 0x02;
            c.alsa()[1] = 0x01;

            return;
        }
        else if (txt.ToUpper().Equals(StringTable.xjd(-301351972)))
        {
            c.alru(new byte[2]);
            c.alsa()[0] = 0x02;

            return;
        }

        // Plain string record of 3 + 2n bytes for n characters. Example on a little-endian host:
        // ab gives 7 bytes 01 02 00 61 00 62 00. Only the low two bytes of the length are copied,
        // so the length must fit in 16 bits.
        c.alru(new byte[3 + txt.Length * 2]);
        c.alsa()[0] = 0x01;
        Array.Copy(BitConverter.GetBytes(txt.Length), 0, c.alsa(), 1, 2);
        Array.Copy(System.Text.Encoding.Unicode.GetBytes(txt), 0, c.alsa(), 3, txt.Length * 2);
    }

    /// <summary>
    /// Per-node entry point: e is the class the caller wants. The returned ValueKind6 array comes
    /// from FunctionDescriptor's static arrays, from NameFormatter2 or a descriptor for functions,
    /// or is { e } for one pass-through name. Dispatch is first by alsc() kind. For the default
    /// kind it then runs a fixed sequence of exact string tests whose order matters: template names
    /// and the EncodeSum name come before the table, and the table before CompileFunction, so
    /// adding a table entry for a template name has no effect.
    /// </summary>
    internal override ValueKind6[] CompileToken(FormulaNode2 c, ValueKind6 e, ParseOptions g)
    {
        string na = c.alrv();

        // A node without text gets the azgd template and compiles without its kind being
        // inspected.
        if (na == null)
        {
            c.alru(FunctionTemplates.azgd);
            return FunctionDescriptor.bhdr;
        }

        switch (c.alsc())
        {
            case TokenKind.Unknow:
                {
                    // Unknow-kind node: encoded in the counted layout with function index 0x00FF
                    // (byte 2 = 0xff, byte 3 = 0) and argument count + 1 in byte 1. The limit of
                    // 254 keeps that sum within a byte. Example: three arguments give byte 1 = 4.
                    int pairCount = c.alry() == null ? 0 : c.alry().Count;

                    if (pairCount > 254)
                    {
                        throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
                    }

                    c.alru(new byte[4]);

                    switch (e)
                    {
                        case ValueKind6.Reference:
                            c.alsa()[0] = 0x22;
                            break;
                        case ValueKind6.Value:
                            c.alsa()[0] = 0x42;
                            break;
                        case ValueKind6.Array:
                            c.alsa()[0] = 0x62;
                            break;
                    }

                    c.alsa()[1] = (byte)(pairCount + 1);
                    c.alsa()[2] = 0xff;

                    return FunctionDescriptor.bhdr;
                }
            // Array constant: the first argument holds either null or the element rows. The
            // 15-byte token itself carries only the tag; element data goes into a separate block
            // appended to aafd, and aafc grows by the block's length.
            case TokenKind.NormalData:
                {
                    if (c.alry() == null || c.alry().Count == 0)
                    {
                        throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
                    }

                    object first = c.alry()[0];

                    if (first == null)
                    {
                        // A null payload still appends an 8-byte zero block, the size of the
                        // header a real array gets, so aafc and aafd grow as they do for an array.
                        c.alru(new byte[15]);
                        c.alsa()[0] = 0x60;
                        aafc += 8;
                        aafd.Add(new byte[8]);

                        return FunctionDescriptor.bhds;
                    }

                    if (first is FormulaNode2[][])
                    {
                        FormulaNode2[][] rows = (FormulaNode2[][])first;
                        c.alru(new byte[15]);

                        // Only Value requests get 0x40; Reference and Array requests both get
                        // 0x60.
                        if (e == ValueKind6.Value)
                        {
                            c.alsa()[0] = 0x40;
                        }
                        else
                        {
                            c.alsa()[0] = 0x60;
                        }

                        ArrayList al = new ArrayList();

                        // Block layout: 4-byte row count, 4-byte column count taken from the first
                        // row, then each element's EncodeConstant record in row-major order.
                        // Example: one row {1, "ab"} gives 8 + 9 + 7 = 24 bytes. The column count
                        // assumes every row is as long as the first, and at least one row must
                        // exist because rows[0] is read.
                        int total = 8;

                        for (int r = 0; r < rows.Length; r++)
                        {
                            for (int k = 0; k < rows[r].Length; k++)
                            {
                                FormulaNode2 item = rows[r][k];
                                this.EncodeConstant(item);
                                al.Add(item.alsa());
                                total += item.alsa().Length;
                            }
                        }

                        // The block is added to aafd before it is filled; that works because the
                        // list holds the same array object that the copies below write into.
                        byte[] data = new byte[total];
                        aafd.Add(data);
                        aafc += total;
                        Array.Copy(BitConverter.GetBytes(rows.Length), 0, data, 0, 4);
                        Array.Copy(BitConverter.GetBytes(rows[0].Length), 0, data, 4, 4);

                        int va = 8;

                        for (int x = 0; x < al.Count; x++)
                        {
                            byte[] tmp = (byte[])al[x];
                            Array.Copy(tmp, 0, data, va, tmp.Length);
                            va += tmp.Length;
                        }
                    }

                    return FunctionDescriptor.bhds;
                }
            // Reference-kind node: the checks run from fixed forms (empty text, special strings,
            // error literals, the two paired strings) down to the general EncodeOperand. Each
            // fixed form returns before the operand encoder is reached.
            case TokenKind.Reference:
                {
                    // Empty text or this fixed string becomes a 3-byte 0x17 token with zero
                    // length, the same bytes EncodeOperand writes for an empty quoted literal.
                    if (na.Length == 0 || na == StringTable.xjd(-301352354))
                    {
                        c.alru(new byte[3]);
                        c.alsa()[0] = 0x17;
                        return FunctionDescriptor.bhdq;
                    }

                    // This name compiles to the single byte 0x15 and hands the requested class
                    // straight back as { e }.
                    if (na == StringTable.xjd(-301452728))
                    {
                        c.alru(new byte[1]);
                        c.alsa()[0] = 0x15;
                        return new ValueKind6[] { e };
                    }

                    // Error literals become 0x1c followed by the GetErrorCode byte.
                    int errorCode = GetErrorCode(na);

                    if (errorCode != -1)
                    {
                        c.alru(new byte[2]);
                        c.alsa()[0] = 0x1c;
                        c.alsa()[1] = (byte)errorCode;
                        return FunctionDescriptor.bhdq;
                    }

                    // These four branches all write 0x1d with byte 1 set to 1 or 0. The first two
                    // compare exactly; the bfha calls use StringHelper's comparison against two
                    // further strings.
                    if (na == StringTable.xjd(-301351972))
                    {
                        c.alru(new byte[2]);
                        c.alsa()[0] = 0x1d;
                    }
                    else if (na == StringTable.xjd(-301351961))
                    {
                        c.alru(new byte[2]);
                        c.alsa()[0] = 0x1d;
                        c.alsa()[1] = 0x01;
                    }
                    else if (StringHelper.bfha(na, StringTable.xjd(-301353507)))
                    {
                        c.alru(new byte[2]);
                        c.alsa()[0] = 0x1d;
                        c.alsa()[1] = 0x01;
                    }
                    else if (StringHelper.bfha(na, StringTable.xjd(-301353503)))
                    {
                        c.alru(new byte[2]);
                        c.alsa()[0] = 0x1d;
                    }
                    else
                    {
                        // Anything else is an operand, and its text shape decides the encoding in
                        // EncodeOperand.
                        this.EncodeOperand(c, e);
                    }

                    return FunctionDescriptor.bhdr;
                }
            // Names with fixed byte templates are tested first. Some validate the argument count
            // before copying their template; others copy it whatever the arguments.
            default:
                {
                    if (na == StringTable.xjd(-301352415))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgq);
                        return FunctionDescriptor.bhdr;
                    }

                    if (na == StringTable.xjd(-301418063))
                    {
                        // Accepts one or two arguments and picks the template by count.
                        // CheckArgumentCount has already thrown for a null list or any other
                        // count, so exactly one of the two ifs runs.
                        CheckArgumentCount(c, false, 1, 2);

                        if (c.alry().Count == 1)
                        {
                            c.alru(FunctionTemplates.azfz);
                        }

                        if (c.alry().Count == 2)
                        {
                            c.alru(FunctionTemplates.azge);
                        }

                        return FunctionDescriptor.bhdq;
                    }

                    // Same pattern as the previous name, with its own pair of templates.
                    if (na == StringTable.xjd(-301378435))
                    {
                        CheckArgumentCount(c, false, 1, 2);

                        if (c.alry().Count == 1)
                        {
                            c.alru(FunctionTemplates.azga);
                        }

                        if (c.alry().Count == 2)
                        {
                            c.alru(FunctionTemplates.azgf);
                        }

                        return FunctionDescriptor.bhdq;
                    }

                    // These four names each require exactly two arguments and return the bhdq
                    // classes.
                    if (na == StringTable.xjd(-301358173))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgg);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301357307))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgh);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301419994))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgi);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301358165))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgj);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301353964))
                    {
                        c.alru(FunctionTemplates.azgr);
                        return FunctionDescriptor.bhdr;
                    }

                    if (na == StringTable.xjd(-301351153))
                    {
                        CheckArgumentCount(c, false, 2, 2);
                        c.alru(FunctionTemplates.azgs);
                        return FunctionDescriptor.bhdr;
                    }

                    // From here to the EncodeSum name, templates are copied without any argument
                    // check.
                    if (na == StringTable.xjd(-301423968))
                    {
                        c.alru(FunctionTemplates.azgb);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301452728))
                    {
                        c.alru(FunctionTemplates.azgc);
                        return new ValueKind6[] { e };
                    }

                    if (na == StringTable.xjd(-301382652))
                    {
                        c.alru(FunctionTemplates.azgk);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301352423))
                    {
                        c.alru(FunctionTemplates.azgm);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301450335))
                    {
                        c.alru(FunctionTemplates.azgl);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301450344))
                    {
                        c.alru(FunctionTemplates.azgn);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301382549))
                    {
                        c.alru(FunctionTemplates.azgo);
                        return FunctionDescriptor.bhdq;
                    }

                    if (na == StringTable.xjd(-301452268))
                    {
                        c.alru(FunctionTemplates.azgp);
                        return FunctionDescriptor.bhdq;
                    }

                    // This name bypasses FunctionTable: it needs at least one argument and is
                    // encoded by EncodeSum.
                    if (na == StringTable.xjd(-301464414))
                    {
                        CheckArgumentCount(c, false, 1, AnyCount);
                        return EncodeSum(c, e);
                    }

                    FunctionEntry entry;

                    if (FunctionTable.TryGetValue(na, out entry))
                    {
                        // For AddsDefaultArgument entries given exactly one argument, a Reference
                        // node with a fixed text is built and passed to c.alru before the count
                        // check. The three entries that use this flag all require exactly two
                        // arguments.
                        if (entry.AddsDefaultArgument && c.alry() != null && c.alry().Count == 1)
                        {
                            FormulaNode2 defaultArgument = new FormulaNode2();
                            defaultArgument.alrw(StringTable.xjd(-301355666));
                            defaultArgument.alru(TokenKind.Reference);
                            c.alru(defaultArgument);
                        }

                        CheckArgumentCount(c, entry.AllowNullArguments, entry.MinArguments, entry.MaxArguments);

                        // Counted entries get the 4-byte layout and fixed entries the 3-byte one;
                        // both return the per-argument classes from NameFormatter2.biub.
                        ValueKind6[] result = entry.IsVariable
                            ? this.EncodeVarFunction(c, entry.FunctionIndex, e, g)
                            : this.EncodeFixedFunction(c, entry.FunctionIndex, e, g);

                        // Volatility is recorded only after encoding succeeds, so an exception
                        // while encoding leaves the flag unchanged.
                        if (entry.IsVolatile)
                        {
                            aafn(true);
                        }

                        return result;
                    }

                    // Names not in the table go to CompileFunction for function kinds; any other
                    // kind is encoded as an operand and returns the bhdq classes.
                    if (c.alsc() == TokenKind.Function || c.alsc() == TokenKind.Unknow)
                    {
                        return this.CompileFunction(c, e, g);
                    }

                    this.EncodeOperand(c, e);
                    return FunctionDescriptor.bhdq;
                }
        }
    }

    /// <summary>
    /// Picks an encoding from the shape of the text, tested in this order: quoted literal,
    /// stu-accepted number, '|' link, trailing ']', simple reference, range. Order matters: for
    /// example, text containing '|' and ending in ']' takes the '|' branch. The text must be
    /// non-empty because its first character is read.
    /// </summary>
    private void EncodeOperand(FormulaNode2 c, ValueKind6 e)
    {
        string length = c.alrv();

        // Quoted literal of up to 255 characters: 0x17, a 16-bit length, then the UTF-16
        // characters without the quotes. Example: quoted ab has tmpi = 2 and gives 7 bytes; the
        // copy starts at byte 2 of the UTF-16 text to skip the opening quote. The catch turns
        // every failure here, including the length check, into a CellsException with the xjd
        // message rather than aafb.
        if (length[0] == '"' && length[length.Length - 1] == '"')
        {
            try
            {
                int tmpi = length.Length - 2;

                if (tmpi > 255)
                {
                    throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
                }

                if (tmpi == 0)
                {
                    c.alru(new byte[3]);
                    c.alsa()[0] = (byte)0x17;
                    return;
                }

                byte[] st = System.Text.Encoding.Unicode.GetBytes(length);
                c.alru(new byte[3 + tmpi * 2]);
                c.alsa()[0] = (byte)0x17;
                Array.Copy(BitConverter.GetBytes(tmpi), 0, c.alsa(), 1, 2);
                Array.Copy(st, 2, c.alsa(), 3, tmpi + tmpi);
            }
            catch
            {
                throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301462688));
            }

            return;
        }

        // Whole numbers 0..65535 get the 3-byte 0x1E token with a 16-bit value; negative, larger
        // or fractional values get 0x1F with the full double. Example: 7 gives 1E 07 00; 7.5 gives
        // 7.5 - 7 = 0.5 > Epsilon, so 0x1F. Because || short-circuits, the UInt16 cast only runs
        // after both range tests pass.
        if (DoubleFormatter.stu(length))
        {
            double m = double.Parse(length, CultureInfo.InvariantCulture);
            if (m < 0 || m > 65535 || m - (UInt16)m > double.Epsilon)
            {
                c.alru(new byte[9]);
                c.alsa()[0] = 0x1F;
                Array.Copy(BitConverter.GetBytes(m), 0, c.alsa(), 1, 8);
                return;
            }

            UInt16 i = (UInt16)m;
            c.alru(new byte[3]);
            c.alsa()[0] = 0x1E;
            Array.Copy(BitConverter.GetBytes(i), 0, c.alsa(), 1, 2);
            return;
        }

        // Text containing '|' that does not start with an apostrophe: anlv on aafe returns two
        // indices, written as 16-bit values at bytes 1–2 and 3–4 of a 7-byte 0x39/0x59/0x79 token.
        if (IsDdeLink(c.alrv()))
        {
            int[] omg = SheetList.anlv(aafe, c.alrv());
            c.alru(new byte[7]);

            switch (e)
            {
                case ValueKind6.Reference:
                    c.alsa()[0] = 0x39;
                    break;
                case ValueKind6.Value:
                    c.alsa()[0] = 0x59;
                    break;
                case ValueKind6.Array:
                    c.alsa()[0] = 0x79;
                    break;
            }

            Array.Copy(BitConverter.GetBytes((UInt16)omg[0]), 0, c.alsa(), 1, 2);
            Array.Copy(BitConverter.GetBytes((UInt16)omg[1]), 0, c.alsa(), 3, 2);
        }
        else if (EndsWithBracket(c.alrv()))
        {
            c.alru(new byte[14]);
            bool isCross;
            byte[] tmp = ExpressionResolver2.anaw(c.alsa(), aafe, aafh, aaff, aafg, c.alrv(), e, out isCross);
            if (tmp != null)
            {
                aafc += tmp.Length;
                aafd.Add(tmp);
            }

            if (isCross)
            {
                aafm(true);
            }
        }
        else if (IsSimpleReference(c.alrv()))
        {
            c.alru(this.EncodeNameToken(c, c.alrv(), e));
        }
        else
        {
            c.alru(this.EncodeRangeOperand(c, e));
        }
    }

    /// <summary>
    /// Wraps NameFormatter2.biub with -1 as the last argument. Callers use element [0], and
    /// EncodeNameToken also [1] and [2].
    /// </summary>
    internal int[] ParseRangeIndices(string st, bool b)
    {
        return NameFormatter2.biub(aafe, st, b, -1);
    }

    /// <summary>
    /// Writes the low 16 bits of i into bytes 1–2, the slot right after the tag in every 3D token
    /// here; larger values are truncated by the cast.
    /// </summary>
    internal void WriteSheetIndex(byte[] by, int i)
    {
        Array.Copy(BitConverter.GetBytes((UInt16)i), 0, by, 1, 2);
    }

    /// <summary>
    /// Encodes one reference without a range colon: single cell, sheet-qualified cell (3D),
    /// sheet-qualified non-cell, or defined name. Any exception inside falls back to
    /// EncodeDefinedName, so an unparsable text does not throw from this method directly, although
    /// EncodeDefinedName itself can.
    /// </summary>
    internal byte[] EncodeNameToken(FormulaNode2 c, string st, ValueKind6 e)
    {
        int row = 0;
        int col = 0;
        bool rowAbsolute = false;
        bool columnAbsolute = false;
        bool wholeRow = false;
        bool wholeColumn = false;

        try
        {
            // A lone '!' becomes the two bytes 1C 17.
            int j = NameFormatter2.biud(st, '!');
            if (j == 0 && st.Length == 1)
            {
                return new byte[] { 0x1C, 0x17 };
            }

            // When biud points at a trailing '!', the first '!' is used instead, so a!b! splits
            // after a.
            if (j == st.Length - 1)
            {
                j = st.IndexOf('!');
            }

            // With aafm and aafn both on, unqualified text that is not a full cell address is
            // treated as a defined name. With aafm on in any other case, the text drops through to
            // the qualified path below using the current sheet, and a cell there becomes a 3D
            // token.
            if (j == -1 && aafm() && aafn()
                && !TryParseCellAddress(st, out row, out col, false, ref rowAbsolute, ref columnAbsolute, ref wholeRow, ref wholeColumn))
            {
                return EncodeDefinedName(c, st, e);
            }

            // Unqualified cell with aafm off: a 7-byte token with the row at bytes 1–4 (bvao) and
            // the column at 5–6 (bvaq). 0x40 is ORed into byte 6 when the column has no '$', and
            // 0x80 when the row has none, so A1 sets both and $A$1 neither. aafl selects the 0x2C
            // family over 0x24.
            if (j == -1 && !aafm())
            {
                if (!TryParseCellAddress(st, out row, out col, false, ref rowAbsolute, ref columnAbsolute, ref wholeRow, ref wholeColumn))
                {
                    return EncodeDefinedName(c, st, e);
                }

                byte[] by = new byte[7];
                BitWriter2.bvao(by, 1, row, aaff, rowAbsolute, aafl());
                BitWriter2.bvaq(by, 5, col, aafg, columnAbsolute, aafl());

                if (!columnAbsolute)
                {
                    by[6] |= 0x40;
                }

                if (!rowAbsolute)
                {
                    by[6] |= 0x80;
                }

                if (aafl())
                {
                    switch (e)
                    {
                        case ValueKind6.Reference:
                            by[0] = 0x2C;
                            break;
                        case ValueKind6.Value:
                            by[0] = 0x4C;
                            break;
                        case ValueKind6.Array:
                            by[0] = 0x6C;
                            break;
                    }
                }
                else
                {
                    switch (e)
                    {
                        case ValueKind6.Reference:
                            by[0] = 0x24;
                            break;
                        case ValueKind6.Value:
                            by[0] = 0x44;
                            break;
                        case ValueKind6.Array:
                            by[0] = 0x64;
                            break;
                    }
                }

                return by;
            }

            string na = string.Empty;
            string nf = null;
            int i;
            int ex;
            int firstSheet;

            // Split at '!': na is the prefix (left empty for a leading '!') and nf the part after
            // it.
            if (j != -1)
            {
                if (j != 0)
                {
                    na = st.Substring(0, j);
                }
                nf = st.Substring(j + 1);
            }
            else
            {
                nf = st;
            }

            // dj is false, so only a full cell such as B3 or $B$3 succeeds; whole rows or whole
            // columns fail here.
            bool b = TryParseCellAddress(nf, out row, out col, false, ref rowAbsolute, ref columnAbsolute, ref wholeRow, ref wholeColumn);

            if (j != -1)
            {
                // Qualified text: ParseRangeIndices resolves the prefix and is told whether nf is
                // not a cell. Unqualified text: cjey(), aafh and amyl supply the same three
                // values.
                int[] tmpi = ParseRangeIndices(na, !b);
                i = tmpi[0];
                ex = tmpi[1];
                firstSheet = tmpi[2];
            }
            else
            {
                ex = aafe.cjey();
                firstSheet = aafh;
                i = aafe.cjev().amyl(ex, firstSheet, aafh, false);
            }

            // A prefix that resolves to -1 is treated as a defined name after all.
            if (i == -1)
            {
                return EncodeDefinedName(c, st, e);
            }

            // Non-cell after the prefix: a 9-byte token with only the index filled is written when
            // bftk() holds for that entry or nf matches the fixed string. Otherwise EncodeSheetRef
            // looks the name up or registers it.
            if (!b)
            {
                if (aafe.cjev()[i].bftk() || StringHelper.bfha(nf, StringTable.xjd(-301374369)))
                {
                    byte[] va = new byte[9];
                    switch (e)
                    {
                        case ValueKind6.Reference:
                            va[0] = 0x3C;
                            break;
                        case ValueKind6.Value:
                            va[0] = 0x5C;
                            break;
                        case ValueKind6.Array:
                            va[0] = 0x7C;
                            break;
                    }
                    WriteSheetIndex(va, i);
                    return va;
                }

                return EncodeResolvedRef(c, st, ex, i, firstSheet, nf, c.alsc(), e);
            }

            //3D
            byte[] area = new byte[9];

            // 3D cell token of 9 bytes: index at 1–2, row at 3–6, column at 7–8, relative bits in
            // byte 8. With aafm on, all positions are forced absolute, so neither bit gets set.
            if (aafm())
            {
                rowAbsolute = columnAbsolute = true;
            }

            BitWriter2.bvao(area, 3, row, aaff, rowAbsolute, aafl());
            BitWriter2.bvaq(area, 7, col, aafg, columnAbsolute, aafl());

            if (!columnAbsolute)
            {
                area[8] |= 0x40;
            }

            if (!rowAbsolute)
            {
                area[8] |= 0x80;
            }

            switch (e)
            {
                case ValueKind6.Reference:
                    area[0] = 0x3A;
                    break;
                case ValueKind6.Value:
                    area[0] = 0x5A;
                    break;
                case ValueKind6.Array:
                    area[0] = 0x7A;
                    break;
            }

            WriteSheetIndex(area, i);
            return area;
        }
        catch (Exception)
        {
            // Any failure in parsing or lookup retries the whole text as a defined name.
            return EncodeDefinedName(c, st, e);
        }
    }

    /// <summary>
    /// Splits text containing colons into area encodings. i is the first colon and j the last; a
    /// colon directly followed by a backslash is not used as the split point, and the last colon is
    /// used instead.
    /// </summary>
    private byte[] EncodeRangeOperand(FormulaNode2 c, ValueKind6 e)
    {
        int i = c.alrv().IndexOf(':');

        if (i == -1)
        {
            return this.EncodeNameToken(c, c.alrv(), e);
        }

        int j = c.alrv().LastIndexOf(':');

        if (i != c.alrv().Length - 1 && c.alrv()[i + 1] == '\\')
        {
            i = j;
        }

        int e_ = c.alrv().LastIndexOf('!');

        // One effective colon: the left side decides the form. If it contains '!', the
        // sheet-qualified encoder gets the position of its last '!'. Example: Sheet1!A1:B2 splits
        // into Sheet1!A1 and B2, with '!' at 6.
        if (i == j)
        {
            string c_ = c.alrv().Substring(0, i);
            // Trailing spaces on the right endpoint are trimmed; leading ones are kept.
            string k_ = c.alrv().Substring(i + 1).TrimEnd();
            if (c_ == null || k_ == null)
            {
                return null;
            }

            e_ = c_.LastIndexOf('!');

            if (e_ == -1)
            {
                return this.EncodeAreaToken(c, c_, k_, e);
            }

            return this.EncodeSheetAreaToken(c, c_, k_, e_, e);
        }
        else if (e_ == -1)
        {
            string[] parts = c.alrv().Split(':');
            ArrayList al = new ArrayList();

            int len = 0;

            for (int x = 0; x < parts.Length; x += 2)
            {
                byte[] tmp;

                if (x + 1 >= parts.Length)
                {
                    tmp = this.EncodeNameToken(c, parts[x], e);
                }
                else
                {
                    tmp = this.EncodeAreaToken(c, parts[x], parts[x + 1], e);
                }

                al.Add(tmp);
                len += tmp.Length;

                // One extra byte for each token after the first, reserved for the 0x11 written in
                // the second loop.
                if (x != 0)
                {
                    len++;
                }
            }

            byte[] by = new byte[len];
            int l = 0;

            for (int x = 0; x < al.Count; x++)
            {
                byte[] tmp = (byte[])al[x];

                Array.Copy(tmp, 0, by, l, tmp.Length);
                l += tmp.Length;

                if (x != 0)
                {
                    by[l++] = 0x11;
                }
            }

            return by;
        }

        // Several colons plus a '!': the prefix is before the last '!', the first endpoint lies
        // between it and the last colon, and the second endpoint follows the last colon. This
        // assumes the last '!' comes before the last colon.
        string na = c.alrv().Substring(0, e_);
        string nf = c.alrv().Substring(e_ + 1, j - e_ - 1);
        string ex = c.alrv().Substring(j + 1);

        return this.Encode3DAreaToken(c, na, nf, ex, e);
    }

    /// <summary>
    /// Area without a sheet: 13 bytes, with first and last row at 1–4 and 5–8 and first and last
    /// column at 9–10 and 11–12. Relative bits (0x80 for row, 0x40 for column) go into bytes 10 and
    /// 12. dj is true, so an endpoint may be a whole row (digits only) or a whole column (letters
    /// only).
    /// </summary>
    internal byte[] EncodeAreaToken(FormulaNode2 c, string st, string j, ValueKind6 e)
    {
        byte[] by = new byte[13];

        bool rowAbsolute1 = false;
        bool columnAbsolute1 = false;
        bool wholeRow1 = false;
        bool wholeColumn1 = false;
        bool rowAbsolute2 = false;
        bool columnAbsolute2 = false;
        bool wholeRow2 = false;
        bool wholeColumn2 = false;

        try
        {
            int row, col;
            bool b = TryParseCellAddress(st, out row, out col, true, ref rowAbsolute1, ref columnAbsolute1, ref wholeRow1, ref wholeColumn1);

            int row_, col_;
            bool b_ = TryParseCellAddress(j, out row_, out col_, true, ref rowAbsolute2, ref columnAbsolute2, ref wholeRow2, ref wholeColumn2);

            // If either endpoint fails to parse, or the endpoints mix a whole row or column with
            // another form, each is encoded on its own with EncodeNameToken and 0x11 is appended.
            // The class is forced to Reference unless Array was asked for. c is reused for both
            // calls through alrw and alru(null).
            if (!b || !b_ || wholeRow1 != wholeRow2 || wholeColumn1 != wholeColumn2)
            {
                if (e != ValueKind6.Array)
                {
                    e = ValueKind6.Reference;
                }

                c.alrw(st);
                c.alru((byte[])null);
                byte[] tmp1 = this.EncodeNameToken(c, c.alrv(), e);

                c.alrw(j);
                c.alru((byte[])null);
                byte[] tmp2 = this.EncodeNameToken(c, c.alrv(), e);

                by = new byte[tmp1.Length + tmp2.Length + 1];
                Array.Copy(tmp1, 0, by, 0, tmp1.Length);
                Array.Copy(tmp2, 0, by, tmp1.Length, tmp2.Length);
                by[by.Length - 1] = (byte)0x11;

                return by;
            }

            if (aafm())
            {
                rowAbsolute1 = columnAbsolute1 = rowAbsolute2 = columnAbsolute2 = true;
            }

            // Whole rows: the column span is fixed at 0..16383 (bytes 9–10 stay zero), and only
            // row relative bits can be set. Example: 2:5 gives rows 1 and 4.
            if (wholeRow1)
            {
                BitWriter2.bvao(by, 1, row, aaff, rowAbsolute1, aafl());
                BitWriter2.bvao(by, 5, row_, aaff, rowAbsolute2, aafl());
                Array.Copy(BitConverter.GetBytes(16383), 0, by, 11, 2);

                if (!rowAbsolute1)
                {
                    by[10] |= 0x80;
                }

                if (!rowAbsolute2)
                {
                    by[12] |= 0x80;
                }
            }
            else if (wholeColumn1)
            {
                Array.Copy(BitConverter.GetBytes(1048575), 0, by, 5, 4);
                BitWriter2.bvaq(by, 9, col, aafg, columnAbsolute1, aafl());
                BitWriter2.bvaq(by, 11, col_, aafg, columnAbsolute2, aafl());

                if (!columnAbsolute1)
                {
                    by[10] |= 0x40;
                }

                if (!columnAbsolute2)
                {
                    by[12] |= 0x40;
                }
            }
            else
            {
                BitWriter2.bvao(by, 1, row, aaff, rowAbsolute1, aafl());
                BitWriter2.bvao(by, 5, row_, aaff, rowAbsolute2, aafl());
                BitWriter2.bvaq(by, 9, col, aafg, columnAbsolute1, aafl());
                BitWriter2.bvaq(by, 11, col_, aafg, columnAbsolute2, aafl());

                if (!rowAbsolute1)
                {
                    by[10] |= 0x80;
                }

                if (!columnAbsolute1)
                {
                    by[10] |= 0x40;
                }

                if (!rowAbsolute2)
                {
                    by[12] |= 0x80;
                }

                if (!columnAbsolute2)
                {
                    by[12] |= 0x40;
                }
            }
        }
        catch (Exception)
        {
            // Parser exceptions surface as CellsException with the aafb message.
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }

        // With aafm on, the 13-byte area is widened into a 15-byte 3D area. The resolved index
        // goes into bytes 1–2 and the original bytes 1–12 move to 3–14. Relative bits are already
        // clear, because all four flags were forced absolute above.
        if (aafm())
        {
            byte[] cd = new byte[by.Length + 2];

            Array.Copy(BitConverter.GetBytes(aafe.cjev().amyl(aafe.cjey(), aafh, aafh, false)), 0, cd, 1, 2);
            Array.Copy(by, 1, cd, 3, by.Length - 1);

            by = cd;

            switch (e)
            {
                case ValueKind6.Reference:
                    by[0] = 0x3B;
                    break;
                case ValueKind6.Value:
                    by[0] = 0x5B;
                    break;
                case ValueKind6.Array:
                    by[0] = 0x7B;
                    break;
            }

            return by;
        }

        // aafl selects the 0x2D family instead of 0x25.
        if (aafl())
        {
            switch (e)
            {
                case ValueKind6.Reference:
                    by[0] = 0x2D;
                    break;
                case ValueKind6.Value:
                    by[0] = 0x4D;
                    break;
                case ValueKind6.Array:
                    by[0] = 0x6D;
                    break;
            }
        }
        else
        {
            switch (e)
            {
                case ValueKind6.Reference:
                    by[0] = 0x25;
                    break;
                case ValueKind6.Value:
                    by[0] = 0x45;
                    break;
                case ValueKind6.Array:
                    by[0] = 0x65;
                    break;
            }
        }

        return by;
    }

    /// <summary>
    /// Area with an explicit prefix st and endpoints j and j2. It uses the EncodeAreaToken layout
    /// shifted by two bytes, with ParseRangeIndices(st)[0] at bytes 1–2. The outer catch rewraps
    /// any failure, including the CellsException thrown by the inner catch, as a CellsException
    /// with aafb.
    /// </summary>
    private byte[] Encode3DAreaToken(FormulaNode2 c, string st, string j, string j2, ValueKind6 e)
    {
        try
        {
            int[] l = ParseRangeIndices(st, false);
            int i = l[0];

            byte[] by = new byte[15];
            bool rowAbsolute1 = false;
            bool columnAbsolute1 = false;
            bool wholeRow1 = false;
            bool wholeColumn1 = false;
            bool rowAbsolute2 = false;
            bool columnAbsolute2 = false;
            bool wholeRow2 = false;
            bool wholeColumn2 = false;

            try
            {
                int row1, col1;
                bool b_ = TryParseCellAddress(j, out row1, out col1, true, ref rowAbsolute1, ref columnAbsolute1, ref wholeRow1, ref wholeColumn1);

                int row, col;
                bool b = TryParseCellAddress(j2, out row, out col, true, ref rowAbsolute2, ref columnAbsolute2, ref wholeRow2, ref wholeColumn2);

                // Fallback as in EncodeAreaToken: the endpoint texts are encoded separately and
                // joined by 0x11.
                if (!b_ || !b || wholeRow1 != wholeRow2 || wholeColumn1 != wholeColumn2)
                {
                    if (e != ValueKind6.Array)
                    {
                        e = ValueKind6.Reference;
                    }

                    c.alrw(j);
                    c.alru((byte[])null);
                    byte[] tmp1 = this.EncodeNameToken(c, c.alrv(), e);

                    c.alrw(j2);
                    c.alru((byte[])null);
                    byte[] tmp2 = this.EncodeNameToken(c, c.alrv(), e);
                    by = new byte[tmp1.Length + tmp2.Length + 1];
                    Array.Copy(tmp1, 0, by, 0, tmp1.Length);
                    Array.Copy(tmp2, 0, by, tmp1.Length, tmp2.Length);
                    by[by.Length - 1] = (byte)0x11;
                    return by;
                }

                if (aafm())
                {
                    rowAbsolute1 = columnAbsolute1 = rowAbsolute2 = columnAbsolute2 = true;
                }

                // Whole rows, two bytes further on than in EncodeAreaToken: the last column 16383
                // is at 13–14 and the first-column bytes 11–12 stay zero.
                if (wholeRow1)
                {
                    BitWriter2.bvao(by, 3, row1, aaff, rowAbsolute1, aafl());
                    BitWriter2.bvao(by, 7, row, aaff, rowAbsolute2, aafl());
                    Array.Copy(BitConverter.GetBytes(16383), 0, by, 13, 2);

                    if (!rowAbsolute1)
                    {
                        by[12] |= 0x80;
                    }

                    if (!rowAbsolute2)
                    {
                        by[14] |= 0x80;
                    }
                }
                else if (wholeColumn1)
                {
                    // Whole columns: the last row 1048575 is at bytes 7–10, and the first-row
                    // bytes 3–6 stay zero.
                    Array.Copy(BitConverter.GetBytes(1048575), 0, by, 7, 4);
                    BitWriter2.bvaq(by, 11, col1, aafg, columnAbsolute1, aafl());
                    BitWriter2.bvaq(by, 13, col, aafg, columnAbsolute2, aafl());

                    if (!columnAbsolute1)
                    {
                        by[12] |= 0x40;
                    }

                    if (!columnAbsolute2)
                    {
                        by[14] |= 0x40;
                    }
                }
                else
                {
                    BitWriter2.bvao(by, 3, row1, aaff, rowAbsolute1, aafl());
                    BitWriter2.bvao(by, 7, row, aaff, rowAbsolute2, aafl());
                    BitWriter2.bvaq(by, 11, col1, aafg, columnAbsolute1, aafl());
                    BitWriter2.bvaq(by, 13, col, aafg, columnAbsolute2, aafl());

                    if (!rowAbsolute1)
                    {
                        by[12] |= 0x80;
                    }

                    if (!columnAbsolute1)
                    {
                        by[12] |= 0x40;
                    }

                    if (!rowAbsolute2)
                    {
                        by[14] |= 0x80;
                    }

                    if (!columnAbsolute2)
                    {
                        by[14] |= 0x40;
                    }
                }
            }
            catch (Exception)
            {
                throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
            }

            switch (e)
            {
                case ValueKind6.Reference:
                    by[0] = 0x3B;
                    break;
                case ValueKind6.Value:
                    by[0] = 0x5B;
                    break;
                case ValueKind6.Array:
                    by[0] = 0x7B;
                    break;
            }

            // Bytes 1–2 were not touched by the row and column writes, so the index fills them
            // last.
            WriteSheetIndex(by, i);
            return by;
        }
        catch (Exception)
        {
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }
    }

    /// <summary>
    /// Area whose first endpoint j carries a prefix ending at index i and whose second endpoint j2
    /// has none. If j2 has its own '!', both endpoints become separate Reference tokens joined by
    /// 0x11.
    /// </summary>
    private byte[] EncodeSheetAreaToken(FormulaNode2 c, string j, string j2, int i, ValueKind6 e)
    {
        if (j2.IndexOf('!') != -1)
        {
            byte[] tmp = this.EncodeNameToken(c, j, ValueKind6.Reference);
            byte[] tmp2 = this.EncodeNameToken(c, j2, ValueKind6.Reference);
            byte[] by = new byte[tmp.Length + tmp2.Length + 1];
            Array.Copy(tmp, by, tmp.Length);
            Array.Copy(tmp2, 0, by, tmp.Length, tmp2.Length);
            by[by.Length - 1] = 0x11;

            return by;
        }

        // rr is the position of the first external link for which IsInternal() holds, or 0 when
        // none does or the list is empty; it is used only when the prefix fails to resolve.
        int rr = 0;

        if (aafe.cjez() != null && aafe.cjez().Count != 0)
        {
            for (int x = 0; x < aafe.cjez().Count; x++)
            {
                if (aafe.cjez()[x].IsInternal())
                {
                    rr = x;
                    break;
                }
            }
        }

        try
        {
            int ex = -1;

            // i > 0: the prefix before '!' is resolved, and an unresolved prefix falls back to
            // amyl(rr, -1). i == 0 (leading '!'): the index comes from cjez().anlv(aafe).
            if (i > 0)
            {
                string j_ = j.Substring(0, i);

                int[] l = ParseRangeIndices(j_, false);

                ex = l[0];

                if (ex == -1)
                {
                    ex = aafe.cjev().amyl(rr, -1);
                }
            }
            else
            {
                ex = aafe.cjez().anlv(aafe)[0];
            }

            byte[] by = new byte[15];

            // tmpj keeps the prefix for the fallback encoding; tmpj2 is the bare first endpoint
            // used for parsing.
            string tmpj = j;
            string tmpj2 = j.Substring(i + 1);

            bool rowAbsolute1 = false;
            bool columnAbsolute1 = false;
            bool wholeRow1 = false;
            bool wholeColumn1 = false;
            bool rowAbsolute2 = false;
            bool columnAbsolute2 = false;
            bool wholeRow2 = false;
            bool wholeColumn2 = false;

            try
            {
                int row1, col1;
                bool b = TryParseCellAddress(tmpj2, out row1, out col1, true, ref rowAbsolute1, ref columnAbsolute1, ref wholeRow1, ref wholeColumn1);

                int row, col;
                bool c_ = TryParseCellAddress(j2, out row, out col, true, ref rowAbsolute2, ref columnAbsolute2, ref wholeRow2, ref wholeColumn2);

                // Fallback: the first endpoint is re-encoded with its prefix and the second
                // without one, joined by 0x11.
                if (!b || !c_ || wholeRow1 != wholeRow2 || wholeColumn1 != wholeColumn2)
                {
                    if (e != ValueKind6.Array)
                    {
                        e = ValueKind6.Reference;
                    }

                    c.alrw(tmpj);
                    c.alru((byte[])null);
                    byte[] tmp1 = this.EncodeNameToken(c, c.alrv(), e);
                    c.alrw(j2);
                    c.alru((byte[])null);

                    byte[] by__ = this.EncodeNameToken(c, c.alrv(), e);
                    by = new byte[tmp1.Length + by__.Length + 1];
                    Array.Copy(tmp1, 0, by, 0, tmp1.Length);
                    Array.Copy(by__, 0, by, tmp1.Length, by__.Length);
                    by[by.Length - 1] = 0x11;

                    return by;
                }

                // Same layout and flag rules as Encode3DAreaToken from here on.
                if (aafm())
                {
                    rowAbsolute1 = columnAbsolute1 = rowAbsolute2 = columnAbsolute2 = true;
                }

                if (wholeRow1)
                {
                    BitWriter2.bvao(by, 3, row1, aaff, rowAbsolute1, aafl());
                    BitWriter2.bvao(by, 7, row, aaff, rowAbsolute2, aafl());
                    Array.Copy(BitConverter.GetBytes(16383), 0, by, 13, 2);

                    if (!rowAbsolute1)
                    {
                        by[12] |= 0x80;
                    }

                    if (!rowAbsolute2)
                    {
                        by[14] |= 0x80;
                    }
                }
                else if (wholeColumn1)
                {
                    Array.Copy(BitConverter.GetBytes(1048575), 0, by, 7, 4);
                    BitWriter2.bvaq(by, 11, col1, aafg, columnAbsolute1, aafl());
                    BitWriter2.bvaq(by, 13, col, aafg, columnAbsolute2, aafl());

                    if (!columnAbsolute1)
                    {
                        by[12] |= 0x40;
                    }

                    if (!columnAbsolute2)
                    {
                        by[14] |= 0x40;
                    }
                }
                else
                {
                    BitWriter2.bvao(by, 3, row1, aaff, rowAbsolute1, aafl());
                    BitWriter2.bvao(by, 7, row, aaff, rowAbsolute2, aafl());
                    BitWriter2.bvaq(by, 11, col1, aafg, columnAbsolute1, aafl());
                    BitWriter2.bvaq(by, 13, col, aafg, columnAbsolute2, aafl());

                    if (!rowAbsolute1)
                    {
                        by[12] |= 0x80;
                    }

                    if (!columnAbsolute1)
                    {
                        by[12] |= 0x40;
                    }

                    if (!rowAbsolute2)
                    {
                        by[14] |= 0x80;
                    }

                    if (!columnAbsolute2)
                    {
                        by[14] |= 0x40;
                    }
                }
            }
            catch (Exception)
            {
                throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
            }

            switch (e)
            {
                case ValueKind6.Reference:
                    by[0] = 0x3B;
                    break;
                case ValueKind6.Value:
                    by[0] = 0x5B;
                    break;
                case ValueKind6.Array:
                    by[0] = 0x7B;
                    break;
            }
            // The index ex is written last, into bytes 1–2.
            WriteSheetIndex(by, ex);
            return by;
        }
        catch (Exception)
        {
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }
    }

    /// <summary>
    /// Token for the name routed here by CompileToken. With arguments it is 4 bytes: the count in
    /// byte 1 and 0x04 in byte 2, tagged 0x62 for Array and 0x42 for both Reference and Value; more
    /// than 255 arguments throws. Without an argument list the bytes are 19 10 00 00.
    /// </summary>
    private ValueKind6[] EncodeSum(FormulaNode2 c, ValueKind6 e)
    {
        if (c.alry() == null || c.alry().Count == 0)
        {
            c.alru(new byte[4]);
            c.alsa()[0] = 0x19;
            c.alsa()[1] = 0x10;
        }
        else
        {
            if (c.alry().Count > 255)
            {
                throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
            }

            c.alru(new byte[4]);

            if (e == ValueKind6.Array)
            {
                c.alsa()[0] = 0x62;
            }
            else
            {
                c.alsa()[0] = 0x42;
            }

            c.alsa()[1] = (byte)c.alry().Count;
            c.alsa()[2] = 0x04;
        }

        // Returns bhdr whichever branch ran.
        return FunctionDescriptor.bhdr;
    }

    /// <summary>
    /// Counted layout: a class byte (0x22/0x42/0x62), the argument count in byte 1 (left 0 for a
    /// null or empty list), and a 16-bit index in bytes 2–3. Example on a little-endian host: index
    /// 100 with three arguments as Value gives 42 03 64 00.
    /// </summary>
    private ValueKind6[] EncodeVarFunction(FormulaNode2 c, UInt16 pv, ValueKind6 e, ParseOptions tmpb)
    {
        c.alru(new byte[4]);
        switch (e)
        {
            case ValueKind6.Reference:
                c.alsa()[0] = 0x22;
                break;

            case ValueKind6.Value:
                c.alsa()[0] = 0x42;
                break;

            case ValueKind6.Array:
                c.alsa()[0] = 0x62;
                break;
        }

        if (c.alry() != null && c.alry().Count != 0)
        {
            c.alsa()[1] = (byte)c.alry().Count;
        }

        Array.Copy(BitConverter.GetBytes(pv), 0, c.alsa(), 2, 2);
        // The returned classes come from NameFormatter2.biub for this index, these options and
        // this node.
        return NameFormatter2.biub((int)pv, tmpb, c);
    }

    /// <summary>
    /// Fixed layout: a class byte, then a 16-bit index in bytes 1–2, with no count. With aafl on,
    /// the class is always 0x21. A Value request becomes 0x61 when biub reports Array for the index
    /// and alrx() is non-null. Example on a little-endian host: index 24 as Value gives 41 18 00.
    /// </summary>
    private ValueKind6[] EncodeFixedFunction(FormulaNode2 c, UInt16 pv, ValueKind6 e, ParseOptions tmpb)
    {
        c.alru(new byte[3]);

        if (aafl())
        {
            c.alsa()[0] = 0x21;
        }
        else
        {
            switch (e)
            {
                case ValueKind6.Reference:
                    c.alsa()[0] = 0x21;
                    break;
                case ValueKind6.Value:
                    if (NameFormatter2.biub((int)pv, tmpb) == ValueKind6.Array && c.alrx() != null)
                    {
                        c.alsa()[0] = 0x61;
                        break;
                    }
                    c.alsa()[0] = 0x41;
                    break;
                case ValueKind6.Array:
                    c.alsa()[0] = 0x61;
                    break;
            }
        }

        Array.Copy(BitConverter.GetBytes(pv), 0, c.alsa(), 1, 2);
        return NameFormatter2.biub((int)pv, tmpb, c);
    }

    /// <summary>
    /// Encodes na as a name stored under the workbook's add-in link, creating that link and the
    /// name when missing. The token is 7 bytes: tag 0x39/0x59/0x79, the amyl index in bytes 1–2,
    /// the 1-based position of the name in bytes 3–4, and zeros in bytes 5–6. The node is switched
    /// to TokenKind.Name.
    /// </summary>
    private void EncodeAddInName(FormulaNode2 c, string na, ValueKind6 e)
    {
        string init = na;
        int j = -1;
        int ex = -1;
        int i = -1;

        SheetList ail = aafe.cjez();

        bool found = false;
        bool nameFound = false;

        ExternalLink a = null;
        // The first link with IsAddIn() wins, and a is left pointing at it.
        for (int x = 0; x < ail.Count; x++)
        {
            a = ail[x];
            if (a.IsAddIn())
            {
                ex = x;
                found = true;
                break;
            }
        }

        // No add-in link yet: a new one is created with this name as its first entry (position 1)
        // and added to the list; amyl gets its position, Count - 1.
        if (!found)
        {
            a = new ExternalLink();
            a.SetSourceKind(AddInKind.AddIn);
            CellFormulaRecord tmpv = new CellFormulaRecord(a);
            tmpv.SetTextAndBytes(init, true);
            a.GetLinks().Add(tmpv);
            i = 1;
            aafe.cjez().anlv(a);
            j = aafe.cjev().amyl((int)(ushort)(aafe.cjez().Count - 1), 65534, 65534);
        }
        else
        {
            j = aafe.cjev().amyl(ex, 65534, 65534, false);

            // Names are compared case-insensitively via ToUpper, and a match gives its 1-based
            // position, so the third name yields 3. An unknown name is appended and gets the new
            // count.
            for (int x = 0; x < a.GetLinks().Count; x++)
            {
                if (((CellFormulaRecord)a.GetLinks()[x]).GetText().ToUpper() == init.ToUpper())
                {
                    i = x + 1;
                    nameFound = true;
                    break;
                }
            }

            if (!nameFound)
            {
                CellFormulaRecord tmpv = new CellFormulaRecord(a);
                tmpv.SetTextAndBytes(init, true);
                a.GetLinks().Add(tmpv);
                i = a.GetLinks().Count;
            }
        }

        byte[] by = new byte[7];
        Array.Copy(BitConverter.GetBytes((UInt16)j), 0, by, 1, 2);
        Array.Copy(BitConverter.GetBytes((UInt16)i), 0, by, 3, 2);

        switch (e)
        {
            case ValueKind6.Reference:
                by[0] = 0x39;
                break;
            case ValueKind6.Value:
                by[0] = 0x59;
                break;
            case ValueKind6.Array:
                by[0] = 0x79;
                break;
        }

        c.alru(TokenKind.Name);
        c.alru(by);
    }

    /// <summary>
    /// Looks up a descriptor by name and, for three indices, rebuilds its argument-class array from
    /// the actual argument count. 481 alternates Reference and Value, starting with Reference; 482
    /// and 484 start with Reference, then use Reference at odd and Value at even positions. Example
    /// with four arguments: 481 gives R,V,R,V and 482 gives R,R,V,R. These indices need a non-null
    /// alry(), and 482/484 also a non-empty one.
    /// </summary>
    internal override FunctionDescriptor ResolveFunctionInfo(FormulaNode2 c, string st, ParseOptions ex)
    {
        FunctionDescriptor hnx = FunctionDescriptor.bheg(st, ex);

        if (hnx != null)
        {
            if (hnx.bhdk == 481)
            {
                ValueKind6[] bhi = new ValueKind6[c.alry().Count];

                for (int b0 = 0; b0 < bhi.Length; b0++)
                {
                    bhi[b0] = (b0 % 2 == 0) ? ValueKind6.Reference : ValueKind6.Value;
                }
                hnx.bhdo = bhi;
            }
            else if (hnx.bhdk == 482 || hnx.bhdk == 484)
            {
                ValueKind6[] g2 = new ValueKind6[c.alry().Count];
                g2[0] = ValueKind6.Reference;

                for (int le = 1; le < g2.Length; le++)
                {
                    g2[le] = (le % 2 == 1) ? ValueKind6.Reference : ValueKind6.Value;
                }
                hnx.bhdo = g2;
            }
        }

        return hnx;
    }

    /// <summary>
    /// Compiles a function name FunctionTable does not hold. A shared prefix test guards three
    /// longer prefixes: the first is stripped (6 characters); the second is stripped (5) and sets
    /// onex; the third is stripped (7), and alro is rewritten as a fixed string plus the remainder.
    /// Everything after that works on the descriptor from ResolveFunctionInfo.
    /// </summary>
    private ValueKind6[] CompileFunction(FormulaNode2 c, ValueKind6 e, ParseOptions j)
    {
        string st = c.alrv();
        bool onex = false;

        if (st.StartsWith(StringTable.xjd(-301461115)))
        {
            if (st.StartsWith(StringTable.xjd(-301461466)))
            {
                st = st.Substring(6);
            }
            else if (st.StartsWith(StringTable.xjd(-301461487)))
            {
                st = st.Substring(5);
                onex = true;
            }
            else if (st.StartsWith(StringTable.xjd(-301461005)))
            {
                st = st.Substring(7);
                c.alro = StringTable.xjd(-301463779) + st;
            }
        }

        FunctionDescriptor hnx = ResolveFunctionInfo(c, st, j);

        // No descriptor: the node becomes a name. With onex set, the first five characters of alro
        // are dropped and the rest is registered as an add-in name. Otherwise the text becomes the
        // fixed-string token, a cell token or a defined-name reference.
        if (hnx == null)
        {
            if (onex)
            {
                c.alru(TokenKind.Name);
                c.alro = c.alro.Substring(5);
                EncodeAddInName(c, c.alro, e);
                return FunctionDescriptor.bhdr;
            }

            c.alru(TokenKind.Name);

            // This fixed string, also tested in GetErrorCode and EncodeNameToken, gives a 7-byte
            // token with only the tag set.
            if (c.alro == StringTable.xjd(-301374369))
            {
                byte[] ra = new byte[7];

                switch (e)
                {
                    case ValueKind6.Reference:
                        ra[0] = 0x2a;
                        break;
                    case ValueKind6.Value:
                        ra[0] = 0x4a;
                        break;
                    case ValueKind6.Array:
                        ra[0] = 0x6a;
                        break;
                }
                c.alru(ra);
            }
            else
            {
                int row, col;
                bool rowAbsolute = false;
                bool columnAbsolute = false;
                bool wholeRow = false;
                bool wholeColumn = false;

                // dj is false, so only full addresses such as C7 take this branch; everything else
                // goes to EncodeNameReference.
                if (TryParseCellAddress(c.alro, out row, out col, false, ref rowAbsolute, ref columnAbsolute, ref wholeRow, ref wholeColumn))
                {
                    byte[] ra = new byte[7];

                    switch (e)
                    {
                        case ValueKind6.Reference:
                            ra[0] = 0x24;
                            break;
                        case ValueKind6.Value:
                            ra[0] = 0x44;
                            break;
                        case ValueKind6.Array:
                            ra[0] = 0x64;
                            break;
                    }

                    BitWriter2.bvao(ra, 1, row, aaff, rowAbsolute, aafl());
                    BitWriter2.bvaq(ra, 5, col, aafg, columnAbsolute, aafl());
                    c.alru(ra);
                }
                else
                {
                    c.alru(this.EncodeNameReference(c, c.alro, e));
                }
            }

            return FunctionDescriptor.bhdr;
        }
        else if (hnx.bhdk == 255)
        {
            c.alru(TokenKind.Name);
            EncodeAddInName(c, c.alro, e);
        }
        else if (hnx.bhdm != hnx.bhdn)
        {
            c.alru(new byte[4]);

            switch (e)
            {
                case ValueKind6.Reference:
                    c.alsa()[0] = 0x22;
                    break;

                case ValueKind6.Value:
                    c.alsa()[0] = 0x42;
                    break;

                case ValueKind6.Array:
                    c.alsa()[0] = 0x62;
                    break;
            }

            if (c.alry() != null && c.alry().Count != 0)
            {
                c.alsa()[1] = (byte)c.alry().Count;
            }

            Array.Copy(BitConverter.GetBytes(hnx.bhdk), 0, c.alsa(), 2, 2);
        }
        else
        {
            c.alru(new byte[3]);

            if (aafl())
            {
                c.alsa()[0] = 0x21;
            }
            else
            {
                switch (e)
                {
                    case ValueKind6.Reference:
                        c.alsa()[0] = 0x21;
                        break;
                    case ValueKind6.Value:
                        if (hnx.bhdp == ValueKind6.Array && c.alrx() != null)
                        {
                            c.alsa()[0] = 0x61;
                            break;
                        }
                        c.alsa()[0] = 0x41;
                        break;
                    case ValueKind6.Array:
                        c.alsa()[0] = 0x61;
                        break;
                }
            }

            Array.Copy(BitConverter.GetBytes(hnx.bhdk), 0, c.alsa(), 1, 2);
        }

        // The three descriptor branches all return bhdo, which ResolveFunctionInfo may have
        // rebuilt for indices 481, 482 and 484.
        return hnx.bhdo;
    }

    /// <summary>
    /// Looks st up through cgam on cjcq, passing aafh, whether the node is Name-kind, and true;
    /// callers read elements [0] and [1].
    /// </summary>
    internal int[] ResolveRangeIndices(FormulaNode2 c, string st)
    {
        return aafe.cjcq.cgam(aafh, st, c.alsc() == TokenKind.Name, true);
    }

    /// <summary>
    /// Encodes st as a defined-name token. Function-kind nodes are switched to Name and skip the
    /// ExpressionResolver2 attempt; for other kinds, anaw's bytes are returned when non-null.
    /// Otherwise, an index in [0] gives a 7-byte 0x39-family token with it in bytes 1–2 and j + 1
    /// in bytes 3–6. Without one, a 5-byte 0x23-family token holds j + 1 in bytes 1–4. Storing j +
    /// 1 makes the first entry 1, e.g. j = 0 gives 01 00 00 00.
    /// </summary>
    private byte[] EncodeDefinedName(FormulaNode2 c, string st, ValueKind6 e)
    {
        aafe.cjey();

        try
        {
            if (c.alsc() == TokenKind.Function)
            {
                c.alru(TokenKind.Name);
            }
            else
            {
                byte[] vo = ExpressionResolver2.anaw(aafe, st, e);

                if (vo != null)
                {
                    return vo;
                }
            }

            int[] omg = ResolveRangeIndices(c, st);

            int i = omg[0];
            int j = omg[1];

            byte[] va;

            if (i != -1)
            {
                va = new byte[7];
                Array.Copy(BitConverter.GetBytes((UInt16)i), 0, va, 1, 2);
                Array.Copy(BitConverter.GetBytes(j + 1), 0, va, 3, 4);

                switch (e)
                {
                    case ValueKind6.Reference:
                        va[0] = 0x39;
                        break;
                    case ValueKind6.Value:
                        va[0] = 0x59;
                        break;
                    case ValueKind6.Array:
                        va[0] = 0x79;
                        break;
                }
            }
            else
            {
                va = new byte[5];
                Array.Copy(BitConverter.GetBytes(j + 1), 0, va, 1, 4);

                switch (e)
                {
                    case ValueKind6.Reference:
                        va[0] = 0x23;
                        break;
                    case ValueKind6.Value:
                        va[0] = 0x43;
                        break;
                    case ValueKind6.Array:
                        va[0] = 0x63;
                        break;
                }
            }

            // When aafp is off, the entry's bytes from cfze() are checked: if longer than 8 with
            // 0x19 then 0x01 at positions 4 and 5, aafn(true) is set, the same flag that volatile
            // table entries set.
            if (!aafp())
            {
                byte[] b = aafe.cjcq[j].cfze();

                if (b != null && b.Length > 8 && b[4] == 0x19 && b[5] == 0x01)
                {
                    aafn(true);
                }
            }

            return va;
        }
        catch (Exception)
        {
            // Any failure, including an index outside cjcq, surfaces as CellsException with aafb.
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }
    }

    /// <summary>
    /// Like EncodeDefinedName, but it always looks the name up with the Name flag set, never tries
    /// ExpressionResolver2, and sets the node kind to Name first. For Value, the tag is 0x23 when
    /// alsc() reports Name and 0x43 otherwise.
    /// </summary>
    private byte[] EncodeNameReference(FormulaNode2 c, string st, ValueKind6 e)
    {
        c.alru(TokenKind.Name);
        aafe.cjey();
        try
        {
            int[] omg = aafe.cjcq.cgam(aafh, st, true, true);

            int i = omg[0];
            int j = omg[1];

            byte[] va;
            if (i != -1)
            {
                va = new byte[7];

                Array.Copy(BitConverter.GetBytes((UInt16)i), 0, va, 1, 2);
                Array.Copy(BitConverter.GetBytes(j + 1), 0, va, 3, 4);
                switch (e)
                {
                    case ValueKind6.Reference:
                        va[0] = 0x39;
                        break;
                    case ValueKind6.Value:
                        va[0] = 0x59;
                        break;
                    case ValueKind6.Array:
                        va[0] = 0x79;
                        break;
                }
                return va;
            }

            va = new byte[5];
            Array.Copy(BitConverter.GetBytes(j + 1), 0, va, 1, 4);
            switch (e)
            {
                case ValueKind6.Reference:
                    va[0] = 0x23;
                    break;
                case ValueKind6.Value:
                    if (c.alsc() == TokenKind.Name)
                    {
                        va[0] = 0x23;
                    }
                    else
                    {
                        va[0] = 0x43;
                    }
                    break;
                case ValueKind6.Array:
                    va[0] = 0x63;
                    break;
            }
            return va;
        }
        catch (Exception)
        {
            throw new CellsException(ExceptionType.Formula, FormulaCompilerBase.aafb);
        }
    }

    /// <summary>
    /// True only for non-empty text whose last character is ']'.
    /// </summary>
    private bool EndsWithBracket(string na)
    {
        if (na.Length > 0 && na[na.Length - 1] == ']')
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for non-empty text containing '|', unless the text opens with an apostrophe.
    /// </summary>
    private bool IsDdeLink(string st)
    {
        if (st.Length > 0 && st[0] != '\'' && st.IndexOf('|') != -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Scans right to left, skipping quoted runs in ' or ", and returns false at the first unquoted
    /// ':' seen before any '!'. After an unquoted '!' that is not the last character, colons
    /// further left are ignored and a second unquoted '!' gives false. Examples: A1:B2 gives false,
    /// Sheet1:Sheet3!A1 true, a!b!C1 false, x! true.
    /// </summary>
    private bool IsSimpleReference(string text)
    {
        // Initial value only; every branch that reads quote assigns it first.
        char quote = 'a';

        for (int x = text.Length - 1; x >= 0; x--)
        {
            char current = text[x];
            switch (current)
            {
                case '"':
                case '\'':
                    // An unmatched quote consumes the rest of the text, ending the scan with true.
                    quote = text[x];
                    x--;
                    for (; x >= 0; x--)
                    {
                        if (text[x] == quote)
                        {
                            break;
                        }
                    }
                    break;

                case ':':
                    return false;

                case '!':
                    if (x == text.Length - 1)
                    {
                        return true;
                    }

                    x--;
                    for (; x >= 0; x--)
                    {
                        char b = text[x];
                        switch (b)
                        {
                            case ':':
                                break;

                            case '"':
                            case '\'':
                                quote = text[x];
                                x--;
                                for (; x >= 0; x--)
                                {
                                    if (text[x] == quote)
                                    {
                                        break;
                                    }
                                }
                                break;

                            case '!':
                                return false;
                        }
                    }
                    return true;
            }
        }
        return true;
    }

    /// <summary>
    /// Instance wrapper that drops c and na and forwards to EncodeSheetRef with aafe. The positions
    /// shift: j becomes hy, i becomes j, and ex becomes i.
    /// </summary>
    internal byte[] EncodeResolvedRef(FormulaNode2 c, string na, int j, int i, int ex, string exf,
        TokenKind type, ValueKind6 e)
    {
        return EncodeSheetRef(aafe, j, i, ex, exf, type, e);
    }

    /// <summary>
    /// Builds a 7-byte name token (0x39/0x59/0x79) for exf under link hy. When hy equals c.cjey(),
    /// ExpressionResolver2.anaw is tried first and its result returned if non-null; otherwise cgap
    /// gives the position. For any other hy, the link's names are searched case-insensitively; the
    /// last match wins, and a missing name is appended. Bytes 1–2 hold j and bytes 3–4 the position
    /// + 1.
    /// </summary>
    internal static byte[] EncodeSheetRef(WorksheetCollection c, int hy,
        int j, int i, string exf, TokenKind type, ValueKind6 e)
    {
        byte[] va;

        int jx = c.cjey();
        int g;

        va = null;
        g = -1;

        if (hy == jx)
        {
            va = ExpressionResolver2.anaw(c, exf, e);
            if (va != null)
            {
                return va;
            }

            g = c.cjcq.cgap(i, exf);
        }
        else
        {
            // Text longer than two characters that starts with an apostrophe loses its first and
            // last characters, so 'my name' becomes MY NAME after the upper-casing below.
            if (exf.Length > 2 && exf[0] == '\'')
            {
                exf = exf.Substring(1, exf.Length - 2);
            }

            exf = exf.ToUpper();

            ExternalLink a = c.cjez()[hy];

            if (a.GetLinks().Count > 0)
            {
                for (int x = 0; x < a.GetLinks().Count; x++)
                {
                    if (((CellFormulaRecord)a.GetLinks()[x]).GetText().ToUpper() == exf)
                    {
                        g = x;
                    }
                }
            }

            if (g == -1)
            {
                CellFormulaRecord record = new CellFormulaRecord(a);
                record.SetText(exf);

                // Add returns the new position, so the token points at the appended record, which
                // stores the upper-cased text.
                g = a.GetLinks().Add(record);
            }
        }

        va = new byte[7];
        switch (e)
        {
            case ValueKind6.Reference:
                va[0] = 0x39;
                break;
            case ValueKind6.Value:
                va[0] = 0x59;
                break;
            case ValueKind6.Array:
                va[0] = 0x79;
                break;
        }

        Array.Copy(BitConverter.GetBytes((UInt16)j), 0, va, 1, 2);
        // A -1 from cgap is written as 0 here.
        Array.Copy(BitConverter.GetBytes((UInt16)(g + 1)), 0, va, 3, 2);
        return va;
    }

    /// <summary>
    /// Forwards to the base's static aafj with the fixed bounds 65535 and 255.
    /// </summary>
    internal override int[] ParseNumericRange(string na, bool b)
    {
        return FormulaCompilerBase.aafj(na, b, 65535, 255);
    }

    /// <summary>
    /// Parses A1-style text into a zero-based row j and column i. '$' is skipped wherever it
    /// appears, but sets ar when it comes right before the letters and ac when it comes right
    /// before the digits. Letters must come before digits, with at most three letters and no
    /// leading '0'. With dj true, digits alone set uc and letters alone set ur instead of failing.
    /// Anything else returns false without throwing, and j or i stays -1 for the missing part.
    /// </summary>
    internal static bool TryParseCellAddress(string c, out int j, out int i, bool dj, ref bool ac, ref bool ar, ref bool uc, ref bool ur)
    {
        j = -1;
        i = -1;

        if (c.Length == 0)
        {
            return false;
        }

        // Upper-casing first makes the column letters case-insensitive.
        char[] l = c.ToUpper().ToCharArray();

        for (int x = 0; x < l.Length; x++)
        {
            char ck = l[x];
            switch (ck)
            {
                case '$':
                    break;

                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    // Digits with no letter before them form a whole-row reference, allowed only
                    // when dj is true.
                    if (i == -1)
                    {
                        if (dj)
                        {
                            uc = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (x != 0 && l[x - 1] == '$')
                    {
                        ac = true;
                    }

                    // Every remaining character must be a digit; B12 reads 1 and then 12 and
                    // stores 11. A letter or '$' after the digits fails.
                    j = l[x] - 0x30;

                    for (x++; x < l.Length; x++)
                    {
                        if (char.IsDigit(l[x]))
                        {
                            j = j * 10 + l[x] - 0x30;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    j = j - 1;

                    // Zero-based rows above 1048575 are rejected.
                    if (j > 1048575)
                    {
                        return false;
                    }
                    break;

                case 'A':
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':
                case 'G':
                case 'H':
                case 'I':
                case 'J':
                case 'K':
                case 'L':
                case 'M':
                case 'N':
                case 'O':
                case 'P':
                case 'Q':
                case 'R':
                case 'S':
                case 'T':
                case 'U':
                case 'V':
                case 'W':
                case 'X':
                case 'Y':
                case 'Z':

                    // A second run of letters fails, e.g. A$B.
                    if (i != -1)
                    {
                        return false;
                    }

                    int k;

                    for (k = x + 1; k < l.Length; k++)
                    {
                        if (!char.IsLetter(l[k]))
                        {
                            break;
                        }
                    }

                    // Letters running to the end form a whole-column reference, allowed only when
                    // dj is true.
                    if (k == l.Length)
                    {
                        if (dj)
                        {
                            ur = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // More than three letters fail.
                    if (k - x > 3)
                    {
                        return false;
                    }

                    if (x != 0 && l[x - 1] == '$')
                    {
                        ar = true;
                    }

                    // Base 26 with A = 1: AB is 1*26 + 2 = 28, minus 1 gives column 27. XFD gives
                    // 16384 - 1 = 16383, the largest value accepted.
                    i = l[x] - 0x41 + 1;

                    for (x++; x < k; x++)
                    {
                        i = i * 26 + l[x] - 0x41 + 1;
                    }

                    // Steps back one so the outer loop's increment lands on the first character
                    // after the letters.
                    x--;
                    i = i - 1;

                    if (i > 16383)
                    {
                        return false;
                    }

                    break;

                // Any other character fails the parse, including '0' at the start of the row
                // digits, spaces and quotes.
                default:
                    return false;
            }
        }

        return true;
    }
}
