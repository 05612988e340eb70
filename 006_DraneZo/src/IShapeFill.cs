/*
 * Shape fill with foreground and background yzt colors, float opacity, a gradient flag, an esx
 * gradient, and adding or removing sos stops.
 */
using System.Collections.Generic;

internal interface IShapeFill
{
	yzt GetColor();

	yzt GetBackColor();

	void SetColor(yzt color);

	void SetBackColor(yzt color);

	float GetOpacity();

	void SetOpacity(float opacity);

	bool IsGradient();

	void SetGradient(bool gradient);

	esx GetGradient();

	void AddStops(List<sos> stops);

	void AddStop(sos stop);

	void RemoveStop(sos stop);
}
