/*
 * Passes the target of the current LayerCommand context to the state's bcqs method.
 */
using DraneZo.Text;

namespace DraneZo.Implicit
{
	internal sealed class ResultAssigner : GuardedOperation
	{
		protected override void Execute()
		{
			LayerCommand command = GetContext() as LayerCommand;
			GetState().bcqs(command.Target());
		}
	}
}
