/*
 * Reads and writes a single enabled flag.
 */
namespace DraneZo
{
	internal interface IToggle
	{
		bool IsEnabled();

		void SetEnabled(bool p0);
	}
}
