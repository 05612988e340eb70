/// <summary>
/// Paired getters and setters for integer width, height, depth, priority and order, plus a string
/// name.
/// </summary>
internal interface IConfigValues

{
	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	int GetDepth();

	void SetDepth(int depth);

	int GetPriority();

	void SetPriority(int priority);

	int GetOrder();

	void SetOrder(int order);

	string GetName();

	void SetName(string name);

}
