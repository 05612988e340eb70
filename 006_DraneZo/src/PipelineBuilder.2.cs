/*
 * Reads items from the queue and runs a stage on them only at a boundary, that is, when the queue
 * is finished or its single item has been consumed.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class PipelineBuilder : ValueQueue<Checkpoint>
{
	private delegate Checkpoint Stage(Checkpoint item);

	public Checkpoint Build()
	{
		return Apply(ApplyBuildOperation);
	}

	private Checkpoint Apply(Stage stage)
	{
		// Outside the boundary the item is returned without any stage.
		if (IsAtBoundary())
		{
			return stage(ReadItem());
		}
		return ReadItem();
	}

	private bool IsAtBoundary()
	{
		int count = GetCount();
		// Example: with a count of 1 and a position of 1 this is true; with a count of 2 and a
		// position of 2 it is false unless isFinished is set.
		return isFinished || (position >= count && count == 1);
	}

	public override Checkpoint NextItem()
	{
		return Apply(NextStage);
	}

	private Checkpoint ApplyNextOperation(Checkpoint item)
	{
		return source.__nd71f01cdc40da70b0c3ca48d(item);
	}

	private Checkpoint ApplyBuildOperation(Checkpoint item)
	{
		return source.__n3844f972378828d8734e4f13(item);
	}

	private Checkpoint NextStage(Checkpoint item)
	{
		return ApplyNextOperation(item);
	}
}
