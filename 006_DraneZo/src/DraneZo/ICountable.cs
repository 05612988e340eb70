/*
 * Getter and setter pair for a single integer value.
 */
namespace DraneZo
{
	internal interface ICountable
	{
		int GetValue();
		void SetValue(int value);
	}
}
