/*
 * Contract for one animation frame: label, scale, index, count, delay, and visibility at a given
 * time.
 */
using System.Runtime.CompilerServices;
using DraneZo;


#pragma warning disable 1591

internal interface IAnimationFrame
{
	string GetLabel();
	float GetScaleX();
	float GetScaleY();
	int GetFrameIndex();
	int GetFrameCount();
	int GetFrameDelay();
	bool IsVisibleAt(double time);
}

#pragma warning restore 1591
