/*
 * Exposes four accessors for reader, writer, buffer and handler objects of unrelated types.
 */
namespace DraneZo
{
	internal interface IStreamFactory
	{
		ResultKind2 GetReader();

		ReferenceKey GetWriter();

		UShortSequence GetBuffer();

		ResourceItem GetHandler();
	}
}
