/*
 * Gives document metadata (author, subject, keywords, creator and custom properties) along with
 * int unit conversions such as points and twips. It also supplies a kerning-style offset from a
 * CID and a character value, tab stops, a lock flag and a nested int-to-int pair table.
 */
using DraneZo;
using System.Collections.Generic;

internal interface IDocumentProperties
{
    string GetAuthor();
    string GetSubject();
    List<string> GetKeywords();
    string GetCreator();
    qmi GetCustomProperties();
    int ConvertToPoints(int value);
    int ConvertFromPoints(int value);
    int ScaleUp(int value);
    int ScaleDown(int value);
    int ToTwips(int value);
    int FromTwips(int value);
    int Normalize(int value);
    int ComputeOffset(int cidValue, int charValue);
    int[] GetTabStops();
    bool IsLocked();
    Dictionary<int, Dictionary<int, int>> GetPairTable();
}
