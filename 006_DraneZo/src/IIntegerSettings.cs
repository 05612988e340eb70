/// <summary>
/// Integer setting with get/set pairs for value, minimum, maximum, step, default and label; no
/// relation between these values is declared here.
/// </summary>
internal interface IIntegerSettings
{
    int GetValue();

    void SetValue(int value);

    int GetMinimum();

    void SetMinimum(int minimum);

    int GetMaximum();

    void SetMaximum(int maximum);

    int GetStep();

    void SetStep(int step);

    int GetDefault();

    void SetDefault(int value);

    string GetLabel();

    void SetLabel(string label);
}
