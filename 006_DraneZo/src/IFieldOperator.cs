/*
 * Combines two expressions into one, or assigns the pair to a target.
 */
using System.Linq.Expressions;

internal interface IFieldOperator
{
	Expression Combine(Expression left, Expression right);
	void Assign(Expression target, Expression left, Expression right);
}
