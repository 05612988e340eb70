/*
 * Subclasses report whether an interruption was requested, and ThrowIfInterruptionRequested turns
 * a set request into a DiagramException.
 */
namespace Aspose.Diagram
{
	public abstract class AbstractInterruptMonitor
	{
		public abstract bool IsInterruptionRequested { get; }

		protected AbstractInterruptMonitor()
		{
		}

		[ConditionalWrite(true)]
		internal void ThrowIfInterruptionRequested()
		{
			// The flag is read afresh on every call, so a later request is still caught.
			if (IsInterruptionRequested)
			{
				throw new DiagramException(StringTable.GetString2(-231418785));
			}
		}
	}
}
