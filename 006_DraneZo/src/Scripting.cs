/*
 * Declares the script-engine contracts: an expression evaluator, a symbol resolver, a function
 * holder, timers exposed to script, and a visitor over syntax nodes. It also defines enums for
 * variable kinds, binary operators and member kinds. Only signatures and enum values are fixed
 * here.
 */
using System;

internal interface IExpressionEvaluator3
{
    int Evaluate(int index, EvaluationContext context);
}

internal enum VariableKind : int
{
    /// <summary>
    /// Var is 0, so a default VariableKind is Var.
    /// </summary>
    Var = 0,
    Let = 1,
    Const = 2,
}

/// <summary>
/// Values run from 0 to 24 without gaps, with Unknown last. default(OperatorKind) is And.
/// </summary>
internal enum OperatorKind : int
{
    And = 0,
    Or = 1,
    NotEqual = 2,
    LesserOrEqual = 3,
    GreaterOrEqual = 4,
    Lesser = 5,
    Greater = 6,
    Equal = 7,
    Minus = 8,
    Plus = 9,
    Modulo = 10,
    Div = 11,
    Times = 12,
    Pow = 13,
    BitwiseAnd = 14,
    BitwiseOr = 15,
    BitwiseXOr = 16,
    Same = 17,
    NotSame = 18,
    LeftShift = 19,
    RightShift = 20,
    UnsignedRightShift = 21,
    InstanceOf = 22,
    In = 23,
    Unknown = 24,
}

internal interface IFunctionHolder
{
    object Function
    {
        get;
    }
}

internal interface IResolver3
{
    ResolvedSymbol Resolve(ISymbolMap symbols);
}

/// <summary>
/// Each nonzero member is a distinct power of two, so kinds combine with |. For example, Get | Set
/// is 6, and (6 &amp; Get) != 0 tests for Get.
/// </summary>
[Flags]
internal enum MemberKinds : int
{
    None = 0,
    Data = 1,
    Get = 2,
    Set = 4,
    Init = 8,
    Constructor = 16,
    Method = 32,
    Property = 64,
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccess(JsExposureKind.Public)]
internal interface ITimerHost
{
    [CssName("setTimeout")]
    int setTimeout(object handler, int delay, object[] arguments);
    [CssName("clearTimeout")]
    void clearTimeout(int handle);
    [CssName("setInterval")]
    int setInterval(object handler, int delay, object[] arguments);
    [CssName("clearInterval")]
    void clearInterval(int handle);
}

/// <summary>
/// The Visit overload is chosen at compile time from the argument's static type. A node held in a
/// variable of a more general type reaches the overload for that type, not the one for its runtime
/// class.
/// </summary>
internal interface ISyntaxVisitor
{
    void Visit(ScriptProgram node);
    void Visit(BlockStatement node);
    void Visit(ExpressionStatement node);
    void Visit(IfStatement node);
    void Visit(VisitableNode node);
    void Visit(ForStatement node);
    void Visit(ForInStatement node);
    void Visit(WhileStatement node);
    void Visit(DoWhileStatement node);
    void Visit(ReturnStatement node);
    void Visit(BreakStatement node);
    void Visit(ContinueStatement node);
    void Visit(ThrowStatement node);
    void Visit(TryStatement node);
    void Visit(SwitchStatement node);
    void Visit(VariableDeclarationStatement node);
    void Visit(FunctionDeclarationStatement node);
    void Visit(FunctionExpression node);
    void Visit(ArrayLiteralExpression node);
    void Visit(ObjectLiteralExpression node);
    void Visit(IdentifierExpression node);
    void Visit(LiteralExpression node);
    void Visit(BinaryExpression node);
    void Visit(UnaryExpression node);
    void Visit(AssignmentExpression node);
    void Visit(ConditionalExpression node);
    void Visit(CallExpression node);
    void Visit(NewExpression node);
    void Visit(MemberExpression node);
    void Visit(SequenceExpression node);
    void Visit(ThisExpression node);
    void Visit(LabeledStatement node);
    void Visit(WithStatement node);
    void Visit(EmptyStatement node);
    void Visit(RegExpLiteralExpression node);
    void Visit(VisitableBase node);
}
