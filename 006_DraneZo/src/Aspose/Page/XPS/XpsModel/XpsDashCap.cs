/*
 * Dash cap shapes: Flat (0, the default), Round, Square and Triangle.
 */
namespace Aspose.Page.XPS.XpsModel;

internal enum XpsDashCap
{
	Flat,
	Round,
	Square,
	Triangle
}
