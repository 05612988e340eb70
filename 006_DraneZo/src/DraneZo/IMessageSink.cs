/*
 * Receives MessageData objects one at a time through Deliver.
 */
namespace DraneZo
{
	internal interface IMessageSink
	{
		void Deliver(MessageData p0);
	}
}
