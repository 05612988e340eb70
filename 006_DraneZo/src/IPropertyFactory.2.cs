/*
 * Creates a metrics source from a qwo descriptor through CreateProperty.
 */
using System.Drawing.Drawing2D;

internal interface IPropertyFactory
{
	IMetricsSource CreateProperty(qwo descriptor);
}
