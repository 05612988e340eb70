/*
 * Reports a row count and a column count through two separate int getters.
 */
using System.Linq.Expressions;

internal interface IDimensions
{
	int GetRowCount();
	int GetColumnCount();
}
