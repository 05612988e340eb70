/*
 * Lists comparison operators, each with a Description attribute holding its symbol text.
 */
using System.ComponentModel;

internal enum ComparisonOperator
{
	[Description(">")]
	GreaterThan,
	[Description(">=")]
	GreaterThanOrEqualTo,
	[Description("<")]
	LesserThan,
	[Description("<=")]
	LesserThanOrEqualTo,
	[Description("=")]
	EqualTo,
	[Description("!=")]
	NotEqualTo
}
