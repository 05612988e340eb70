/// <summary>
/// Declares a list of option names and a default name.
/// </summary>
internal interface IOptionList {
    string[] GetNames();

    string GetDefault();
}
