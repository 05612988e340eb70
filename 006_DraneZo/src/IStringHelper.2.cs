/// <summary>
/// Folds and normalizes strings and chars, and appends a char to a ugl passed by reference.
/// </summary>
internal interface IStringHelper
{
    string Fold(string p0);
    string Normalize(string p0, bool p1, bool p2);
    char Fold(char p0);
    char Normalize(char p0);
    void Append(char p0, ref ugl p1);
}
