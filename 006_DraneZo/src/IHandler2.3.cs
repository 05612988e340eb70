/*
 * Registers a callback that takes qyq, alongside a text argument.
 */
using System;
using qyp;

internal interface IHandler2
{
	void Subscribe(string text, Action<qyq> action);
}
