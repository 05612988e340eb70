/*
 * Converts chars and ints to strings and back, with nullable overloads for formatting values that
 * are absent.
 */
using System;

internal interface ICharFormatter
{
    string FormatChar(char value);
    string FormatChar(Nullable<char> value);
    string FormatInt(int value);
    string FormatInt(Nullable<int> value);
    int ParseString(string text);
    int ParseChar(char value);
    char ParseFirstChar(string text);
    string GetName();
    string GetNames();
}
