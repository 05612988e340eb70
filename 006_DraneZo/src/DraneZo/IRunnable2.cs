/*
 * Contract with one parameterless Run method.
 */
namespace DraneZo
{
	internal interface IRunnable2
	{
		void Run();
	}
}
