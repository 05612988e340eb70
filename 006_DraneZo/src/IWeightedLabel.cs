/// <summary>
/// PdfObject that carries a settable double weight and a settable string label.
/// </summary>
internal interface IWeightedLabel : PdfObject
{
	double GetWeight();

	void SetWeight(double weight);

	string GetLabel();

	void SetLabel(string label);
}
