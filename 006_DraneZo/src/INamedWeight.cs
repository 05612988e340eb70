/// <summary>
/// Holds a string name and a short weight, each with its own getter and setter.
/// </summary>
internal interface INamedWeight
{
	string GetName();

	void SetName(string name);

	short GetWeight();

	void SetWeight(short weight);
}
