using System.Collections.Generic;

/// <summary>
/// Helpers for copying and flattening stacks.
/// </summary>
internal sealed class StackReverser
{
	#region Methods
	/// <summary>
	/// Copies a stack into a new stack with the same order of contents
	/// </summary>
	/// <param name="stackObjects"></param>
	public static Stack<T> ReverseStack<T>(Stack<T> stackObjects) 
	{
		// Stack.ToArray returns top first, so pushing from the last element back restores the
		// original order.
		Stack<T> newStackObjects = new Stack<T>();
		T[] iElementArrObjects = stackObjects.ToArray();
		for (int working = iElementArrObjects.Length - 1; working >= 0; working--) 
			newStackObjects.Push(iElementArrObjects[working]);
		return newStackObjects;
	}

	/// <summary>
	/// Flattens a stack of arrays into a stack of elements
	/// </summary>
	/// <param name="stackArrayObjects"></param>
	public static Stack<T> FlattenReverse<T>(Stack<T[]> stackArrayObjects) 
	{
		// Arrays are taken from the bottom of the source stack up, and each array's elements are
		// pushed in index order, so the top of the result is the last element of the array that
		// was on top.
		Stack<T> newStackObjects = new Stack<T>();
		T[][] iElementArrayObjects = stackArrayObjects.ToArray();
		for (int working = iElementArrayObjects.Length - 1; working >= 0; working--)
			foreach (T working2 in iElementArrayObjects[working])
				newStackObjects.Push(working2);
		return newStackObjects;
	}
	#endregion
}
