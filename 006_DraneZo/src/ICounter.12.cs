/// <summary>
/// Counter contract with reset, additive updates that return an int, and separate minimum and
/// maximum bounds.
/// </summary>
internal interface ICounter
{
    void Reset();
    int Add(int amount);
    int GetValue();
    int GetMax();
		void SetValue(int value);
		void SetValue();
		void SetMax(int value);
		void SetMin(int value);
    int GetMin();
    string Describe();
}
