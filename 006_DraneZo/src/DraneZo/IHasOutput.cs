/*
 * Exposes an Element4 output; IAudioNode declares the same GetOutput signature.
 */
namespace DraneZo
{
	internal interface IHasOutput
	{
		Element4 GetOutput();
	}
}
