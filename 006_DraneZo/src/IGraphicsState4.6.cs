internal interface IGraphicsState4
{
	double GetWidth();

	/// <summary>
	/// Width and index each have an overload that reads from a given state.
	/// </summary>
	double GetWidth(okj state);

	int GetCount();

	bool IsEmpty();

	int GetIndex();

	int GetIndex(okj state);

	void SetIndex(int index);

	int GetLevel();
}
