/*
 * COM-visible viewport settings holding minimum and maximum amq values and start and end pgc
 * values.
 */
using System.Runtime.InteropServices;

[ComType(ExposureLevel.Full)]
[ComVisible(true)]
internal interface IViewportSettings
{
	amq GetMinimum();

	void SetMinimum(amq value);

	amq GetMaximum();

	void SetMaximum(amq value);

	pgc GetStart();

	void SetStart(pgc value);

	pgc GetEnd();

	void SetEnd(pgc value);
}
