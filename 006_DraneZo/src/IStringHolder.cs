/// <summary>
/// Declares a holder with one string value, a list of string values, and an OptionSet, each with
/// its own getter and setter.
/// </summary>
internal interface IStringHolder {
    string GetValue();

    void SetValue(string value);

    System.Collections.Generic.List<string> GetValues();

    void SetValues(System.Collections.Generic.List<string> values);

    OptionSet GetOptions();

    void SetOptions(OptionSet options);
}
