/// <summary>
/// Supplies an array of argument strings together with the options that go with it.
/// </summary>
internal interface IArgumentProvider {
    string[] Arguments();
    ArgumentOptions Options();
}
