/*
 * Controller with Start, Stop, Pause and Resume, each parameterless and void.
 */
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;

internal interface IStateController2
{
	void Start();

	void Stop();

	void Pause();

	void Resume();
}
