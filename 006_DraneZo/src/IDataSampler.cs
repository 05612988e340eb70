/*
 * Indexed sample source; a float position yields both the sample and its index.
 */
using System;

internal interface IDataSampler
{
	bool IsEmpty();

	IPageCollection GetSample(int index);

	Tuple<int, IPageCollection> GetSampleWithIndex(float position);

	float GetValue(int index);

	float Scale(float value);
}
