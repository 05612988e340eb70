/*
 * Measurement contract that combines a presence check, range and matrix access, settable flags,
 * opacity, width, height and radius, and read-only angle and length. It adds distance and
 * magnitude over FilterStep values, rounding helpers, and a text parser that falls back to a
 * supplied default.
 */
using System;

internal interface IMeasurement
{
	bool HasValue();

	Range GetRange();

	Matrix2 GetMatrix();

	uint GetFlags();

	void SetFlags(uint flags);

	double GetOpacity();

	void SetOpacity(double opacity);

	double GetWidth();

	void SetWidth(double width);

	double GetHeight();

	void SetHeight(double height);

	double GetRadius();

	void SetRadius(double radius);

	double GetAngle();

	double GetLength();

	double GetDistance(FilterStep first, FilterStep second);

	double GetMagnitude(FilterStep step);

	Range Normalize(FilterStep step);

	double Abs(double value);

	double Floor(double value);

	double Ceiling(double value);

	double Round(double value);

	double Truncate(double value);

	double ParseValue(string text, double defaultValue);
}
