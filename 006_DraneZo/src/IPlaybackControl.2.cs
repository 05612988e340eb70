/*
 * Playback controls start, stop, reset and pause, each taking no arguments.
 */
using System.Drawing.Printing;

internal interface IPlaybackControl
{
	void Start();

	void Stop();

	void Reset();

	void Pause();
}
