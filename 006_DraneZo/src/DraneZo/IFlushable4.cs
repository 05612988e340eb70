/*
 * Contract with one parameterless Flush method.
 */
namespace DraneZo
{
	internal interface IFlushable4
	{
		void Flush();
	}
}
