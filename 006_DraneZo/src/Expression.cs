using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base class for expression nodes; the Kind, ValueType and Accept overrides a subclass leaves out
/// throw when called.
/// </summary>
internal abstract class Expression
{
	/// <summary>
	/// A single shared void-typed expression, used as the missing branch in the two-argument
	/// overloads.
	/// </summary>
	internal static Expression Void = Expression.CreateVoid();

	public virtual ExpressionKind Kind()
	{
		throw new InvalidOperationException("Only for statement");
	}

	public virtual Type ValueType()
	{
		throw new InvalidOperationException("Only for expression");
	}

	protected internal virtual void Accept(ContentVisitor visitor)
	{
		throw Guard.CreateInvalidState();
	}

	public static TypeExpression CreateVoid()
	{
		return new TypeExpression(typeof(void));
	}

	public static TypeExpression CreateType(Type type)
	{
		Guard.ThrowIfNull(type, "type");
		return new TypeExpression(type);
	}

	public static CompoundNode CreateConditional(Expression cond, Expression trueExpr, Expression falseExpr)
	{
		// The condition has to report bool as its value type; an expression that does not override
		// ValueType throws here.
		if (cond.ValueType() != typeof(bool))
		{
			throw new ArgumentException("Condition is not a boolean expression.", "cond");
		}
		return new CompoundNode(cond, trueExpr, falseExpr);
	}

	public static CompoundNode CreateConditional(Expression left, Expression right)
	{
		// With no else-branch given, the shared Void expression takes its place.
		return Expression.CreateConditional(left, right, Expression.Void);
	}

	public static CompoundNode CreateConditionalChecked(Expression cond, Expression trueExpr, Expression falseExpr)
	{
		return Expression.CreateConditional(cond, trueExpr, falseExpr);
	}

	public static TryExpression CreateBinary(Expression body, Expression handler, Expression fallback)
	{
		return new TryExpression(body, handler, fallback);
	}

	public static TryExpression CreateBinary(Expression body, Expression handler)
	{
		return Expression.CreateBinary(body, handler, Expression.Void);
	}

	public static ChainedSource CreateList()
	{
		return new ChainedSource();
	}

	public static ChainedSource CreateList(params Expression[] expressions)
	{
		// ToArray makes a copy, so later changes to the caller's array do not reach the list.
		return new ChainedSource(expressions.ToArray<Expression>());
	}

	public static ChainedSource CreateList(params Action[] actions)
	{
		// Each Action is wrapped as a void lambda before the list is built.
		return Expression.CreateList((from a in actions
		select Expression.CreateVoidLambda(a)).ToArray<Expression>());
	}

	public static ChainedSource CreateList(IEnumerable<Expression> expressions)
	{
		return new ChainedSource(expressions.ToArray<Expression>());
	}

	public static ValueWrapper3 CreateConstant(object o)
	{
		return new ValueWrapper3(o);
	}

	public static DelegateAccessor CreateVoidLambda(Action action)
	{
		return new DelegateAccessor(action, typeof(void));
	}

	public static DelegateAccessor CreateLambda<TReturnType>(Func<TReturnType> func)
	{
		return new DelegateAccessor(func, typeof(TReturnType));
	}

	public static WrappedTypeElement CreateBlock(Expression expr)
	{
		return new WrappedTypeElement(expr);
	}

	public static WrappedTypeElement CreateBlock<TReturnType>(Func<TReturnType> func)
	{
		return new WrappedTypeElement(Expression.CreateLambda<TReturnType>(func));
	}

	public static ContentNode3 Compile(Expression expr)
	{
		return Expression.Compile(expr, LogSinkBase.Default);
	}

	public static ContentNode3 Compile(Expression expr, LogSinkBase sink)
	{
		return ExpressionCompilerBase.GetInstance().Compile(expr, sink);
	}

	public static AsyncOperation CompileValue(Expression expr)
	{
		return Expression.CompileValue(expr, LogSinkBase.Default);
	}

	public static AsyncOperation CompileValue(Expression expr, LogSinkBase sink)
	{
		// Compiles the expression and starts running it at once.
		return Expression.Compile(expr, sink).StartAsync();
	}

	public static IEnumerable<T> Enumerate<T>(Expression expr, LogSinkBase sink)
	{
		// The compiled node is wrapped so its results can be read as an IEnumerable<T>.
		return new AsyncSequence<T>(ExpressionCompilerBase.GetInstance().Compile(expr, sink));
	}

	public override string ToString()
	{
		return CodeFormatter.Format(this);
	}
}
