/// <summary>
/// Stream object with a settable double weight and a settable string label.
/// </summary>
internal interface IWeighted : IStreamObject
{
    double GetWeight();

    void SetWeight(double weight);

    string GetLabel();

    void SetLabel(string label);
}
