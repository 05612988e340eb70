/// <summary>
/// Receives flag, key-value pair, count, label and active settings, along with Flush and Close
/// calls.
/// </summary>
internal interface IOptionSink
{
    void SetFlag(bool value);
    void SetPair(string key, string value);
    void SetCount(int count);
    void SetLabel(string label);
    void Flush();
    void SetActive(bool active);
    void Close();
}
