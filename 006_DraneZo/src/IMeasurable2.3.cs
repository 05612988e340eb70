/// <summary>
/// Measurable contract in which left and right have setters but top only a getter.
/// </summary>
internal interface IMeasurable2
{
	ResourceMap GetPadding();
	double GetLeft();
	void SetLeft(double value);
	double GetTop();
	fvu GetAttributes();
	IBox2 GetMatrix();
	double GetRight();
	void SetRight(double value);
	string ToString();
}
