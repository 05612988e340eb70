/// <summary>
/// Declares an enabled check and a string-to-string name resolver.
/// </summary>
internal interface OptionsBase {
    bool IsEnabled();
    string ResolveName(string name);
}
