/*
 * Exposes a stack of doubles that callers can read or replace whole.
 */
using System.Collections.Generic;

internal interface INumberStack
{
	Stack<double> GetStack();

	void SetStack(Stack<double> stack);
}
