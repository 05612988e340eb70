/*
 * Decides whether formula tokens refer to any of a given set of functions. BuildLookup splits the
 * functions into a sorted array of function codes and a sorted array of uppercase names, plus two
 * flags, and the private constructor unpacks that result. The match methods then answer by binary
 * search. Which codes go into the code array depends on the workbook's cisy result.
 */
using System;
using Aspose.Cells;

internal sealed class FunctionFilter : PtgTokenReader {
    private readonly int[] functionCodes;

    private readonly string[] functionNames;

    /// <summary>
    /// True when no listed function is user-defined.
    /// </summary>
    private readonly bool noUserDefined;

    /// <summary>
    /// True unless some listed function with a code below 384 reports qqk on its uvs value; while
    /// it is true, MatchCell matches nothing.
    /// </summary>
    private readonly bool noFlagged;

    internal FunctionFilter(FormulaValue[] functions, Workbook workbook, bool option1, bool option2, bool option3) : this(functions, workbook, option1, option2, option3, BuildLookup(functions, !workbook.cisy())) {
    }

    /// <summary>
    /// The lookup array holds names, codes and the two flags in that order; the base receives
    /// whether any names exist.
    /// </summary>
    private FunctionFilter(FormulaValue[] functions, Workbook workbook, bool option1, bool option2, bool option3, object[] lookup) : base(workbook, option1, option2, option3, lookup[0] != null) {
        functionNames = (string[])lookup[0];
        functionCodes = (int[])lookup[1];
        noUserDefined = (bool)lookup[2];
        noFlagged = (bool)lookup[3];
    }

    /// <summary>
    /// Clones share the lookup arrays by reference; nothing in this class changes them after
    /// construction.
    /// </summary>
    private FunctionFilter(FunctionFilter other) : base(other) {
        functionNames = other.functionNames;
        functionCodes = other.functionCodes;
        noUserDefined = other.noUserDefined;
        noFlagged = other.noFlagged;
    }

    internal override PtgTokenReader CloneReader() {
        return new FunctionFilter(this);
    }

    protected override bool MatchCell(int code) {
        if (noFlagged) {
            return false;
        }
        return Array.BinarySearch(functionCodes, code) > -1;
    }

    /// <summary>
    /// Code 255 marks a call by name and matches when names were collected. Other codes return
    /// false when no user-defined function was listed.
    /// </summary>
    protected override bool MatchSheet(int code) {
        if (code == 255) {
            return functionNames != null;
        }
        if (noUserDefined || functionCodes == null) {
            return false;
        }
        return Array.BinarySearch(functionCodes, code) > -1;
    }

    /// <summary>
    /// Names were stored uppercase after FormulaValue.uvv, so the query is normalized the same way
    /// before the search, and both use the same default string ordering.
    /// </summary>
    protected override bool MatchName(string name) {
        return Array.BinarySearch(functionNames, FormulaValue.uvv(name).ToUpper()) > -1;
    }

    /// <summary>
    /// Each function adds at most one entry, so arrays sized to the input length never overflow.
    /// User-defined functions go to names, and codes below 384 go to codes. Codes from 384 to 484
    /// go to codes only when byCodeOnly is false; other codes go to names.
    /// </summary>
    private static object[] BuildLookup(FormulaValue[] functions, bool byCodeOnly) {
        int codeCount, nameCount;
        WorksheetFunctionCode code;
        int[] codes = new int[functions.Length];
        codeCount = 0;
        string[] names = new string[functions.Length];
        nameCount = 0;
        bool noUserDefined = true, noFlagged = true;
        foreach (FormulaValue function in functions) {
            code = function.uvr();
            if (code == WorksheetFunctionCode.USER_DEFINED) {
                noUserDefined = false;
                if (InsertSorted(names, nameCount, FormulaValue.uvv(function.uvq()).ToUpper())) {
                    nameCount++;
                }
            } else if (byCodeOnly) {
                if ((int)code < 384) {
                    if (function.uvs().qqk()) {
                        noFlagged = false;
                    }
                    if (InsertSorted(codes, codeCount, (int)code)) {
                        codeCount++;
                    }
                } else if (InsertSorted(names, nameCount, FormulaValue.uvv(function.uvq()).ToUpper())) {
                    nameCount++;
                }
            } else if ((int)code < 384) {
                if (function.uvs().qqk()) {
                    noFlagged = false;
                }
                if (InsertSorted(codes, codeCount, (int)code)) {
                    codeCount++;
                }
            } else if ((int)code < 485) {
                if (InsertSorted(codes, codeCount, (int)code)) {
                    codeCount++;
                }
            } else if (InsertSorted(names, nameCount, FormulaValue.uvv(function.uvq()).ToUpper())) {
                nameCount++;
            }
        }
        // Names are dropped when none were collected.
        if (nameCount == 0) {
            int[] usedCodes = new int[codeCount];
            Array.Copy(codes, 0, usedCodes, 0, codeCount);
            return new object[]{
                null,
                usedCodes,
                noUserDefined,
                noFlagged
            };
        }
        // With names but no codes, the code slot is null; when both counts are zero, the earlier
        // branch returns an empty code array rather than null.
        if (codeCount == 0) {
            string[] usedNames = new string[nameCount];
            Array.Copy(names, 0, usedNames, 0, nameCount);
            return new object[]{
                usedNames,
                null,
                noUserDefined,
                noFlagged
            };
        }
        {
            int[] trimmedCodes = new int[codeCount];
            Array.Copy(codes, 0, trimmedCodes, 0, codeCount);
            {
                string[] trimmedNames = new string[nameCount];
                Array.Copy(names, 0, trimmedNames, 0, nameCount);
                return new object[]{
                    trimmedNames,
                    trimmedCodes,
                    noUserDefined,
                    noFlagged
                };
            }
        }
    }

    /// <summary>
    /// Keeps values[0..count) sorted and unique, returning false for a duplicate. Example:
    /// inserting 5 into [3, 7, 9] gives a search result of -2, so index 1; 7 and 9 shift right, and
    /// the result is [3, 5, 7, 9].
    /// </summary>
    private static bool InsertSorted(int[] values, int count, int value) {
        int index = Array.BinarySearch(values, 0, count, value);
        if (index > -1) {
            return false;
        }
        index = -index - 1;
        if (index < count) {
            Array.Copy(values, index, values, index + 1, count - index);
        }
        values[index] = value;
        return true;
    }

    private static bool InsertSorted(string[] values, int count, string value) {
        int index = Array.BinarySearch(values, 0, count, value);
        if (index > -1) {
            return false;
        }
        index = -index - 1;
        if (index < count) {
            Array.Copy(values, index, values, index + 1, count - index);
        }
        values[index] = value;
        return true;
    }
}
