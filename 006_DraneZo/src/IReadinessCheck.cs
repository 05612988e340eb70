/*
 * Answers a single question as a bool: whether the implementer is ready.
 */
using DraneZo;

internal interface IReadinessCheck
{
	bool IsReady();
}
