/*
 * Abstract base whose subclasses must implement Process for a pso message.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal abstract class MessageProcessor
	{
		public abstract void Process(pso message);
	}
}
