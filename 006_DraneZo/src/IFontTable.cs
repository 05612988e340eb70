/*
 * Code table with text accessors, code mapping both ways, integer arithmetic helpers, a code list,
 * an emptiness test and a nested transition table.
 */
using System.Collections.Generic;
internal interface IFontTable
{
string GetCurrentValue();
string GetDisplayText();
System.Collections.Generic.List<string> GetWords();
string GetSource();
Tier CreateCursor();
int MapCode(int code);
int UnmapCode(int code);
int ToCode(int value);
int Negate(int value);
int Scale(int value);
int Unscale(int value);
int Shift(int value);
int Combine(int first, int second);
int[] GetCodes();
bool IsEmpty();
System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetTransitionTable();
}
