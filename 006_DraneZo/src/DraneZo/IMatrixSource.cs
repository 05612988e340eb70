/*
 * Supplies an IBufferOperations instance through GetOperations.
 */
namespace DraneZo
{
	internal interface IMatrixSource
	{
		IBufferOperations GetOperations();
	}
}
