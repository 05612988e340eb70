/// <summary>
/// Reports an mkh argument together with the sender object.
/// </summary>
internal interface IReporter
{
    void Report(object sender, mkh args);
}
