/*
 * Holds several independent pieces of a parser and script engine. One piece is a filter that
 * records a single '[' as an active opener and later turns '[' followed by '(' parameters, a block
 * and ')' into a function node. Others are a container that only accepts two kinds of child, two
 * float attributes that parse from and print to text and write to an output header, and a date
 * value stored as milliseconds from the Unix epoch. The last is a unary operator evaluator that
 * folds constants when it is built, may try a CLR operator method on the native value first, and
 * otherwise applies script rules.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// A filter that records '[' openers and also builds function nodes from them in CreateToken.
/// </summary>
internal sealed class SyntaxRuleBase : ElementFilter, IBracketHandler, ITokenFactory
{
    /// <summary>
    /// Every failure path goes through Fail, which moves the stream back to startPosition so
    /// another filter can try the same text. On success the components after the opener move under
    /// the new function node, the opener and all later open nodes are removed, and the current node
    /// is cleared.
    /// </summary>
    public FilterResult CreateToken(ParseContext2 context)
    {
        LinkedListNode<Node4> openerNode = null;
        CharStream stream = context.GetDocumentLocation();
        SourceLocation location = stream.GetSourceLocation();
        int startPosition = stream.GetPosition();
        CharSequence leadingSpace = SequenceFilter.Capture(stream);

        // Walks the open nodes from newest to oldest and stops at the nearest one whose opening
        // character is '['.
        for (openerNode = context.GetOpenNodes().Last; openerNode != null; openerNode = openerNode.Previous)
        {
            if (CharHelpers.GetOpeningChar(openerNode.Value) == '[')
                break;
        }
        if (openerNode == null)
            return Fail(stream, startPosition);
        // Only an opener of exactly one character qualifies, so a longer sequence that starts with
        // '[' is rejected.
        if (openerNode.Value.GetLength() != 1)
            return Fail(stream, startPosition);

        context.SetCurrentNode(openerNode.Value);
        // An opener loses its Active flag once an earlier function closes past it (see the loop
        // near the end), so it cannot start a second function.
        if ((openerNode.Value.GetState() & TagState.Active) != TagState.Active)
            return Fail(stream, startPosition);
        if ('(' != stream.ReadChar())
            return Fail(stream, startPosition);

        CharSequence openParenSpace = SequenceFilter.Capture(stream);
        CharSequence beforeParameters = Lexer.ReadComments(stream);
        FunctionBody body = Lexer.ParseParameters(stream, context.GetHistory(), context);
        if (body == null)
            return Fail(stream, startPosition);
        // Comments read before the parameters go to index 0 so they come ahead of any leading
        // comments the parameter parser already attached.
        if (!beforeParameters.IsEmpty())
            body.GetLeadingComments().Insert(0, context.GetHistory().CreateComment(location, beforeParameters));

        CharSequence afterParameters = Lexer.ReadComments(stream);
        if (!afterParameters.IsEmpty())
            body.GetTrailingComments().Add(context.GetHistory().CreateComment(location, afterParameters));

        OptionalValue<BlockStatement> block = Lexer.ParseBlock(stream, context);
        // A failed parse and an empty result are both rejected, because a function needs a block.
        if (block.IsFailed() || !block.HasValue())
            return Fail(stream, startPosition);

        CharSequence afterBlock = Lexer.ReadComments(stream);
        if (!afterBlock.IsEmpty())
            block.GetValue().GetTrailingComments().Add(context.GetHistory().CreateComment(location, afterBlock));

        if (')' != stream.ReadChar())
            return Fail(stream, startPosition);

        CharSequence trailingSpace = SequenceFilter.Capture(stream);
        // Closes any brackets opened after the opener before the component list is rebuilt.
        Shifter.CloseBrackets(context, openerNode.Value);

        List<ComponentBase> components = context.GetComponents();
        // Finds the component that wraps this opener by reference identity, so an equal but
        // different opener node is not matched.
        int openerIndex = components.FindIndex(component =>
        {
            Opener opener = component as Opener;
            return opener != null && ReferenceEquals(opener.GetNode(), openerNode.Value);
        });

        FunctionNode function = context.GetHistory().CreateFunction(
            context.GetHistory().CreateTrivia(location, openerNode.Value.GetSequence()),
            context.GetHistory().CreateTrivia(location, leadingSpace),
            context.GetHistory().CreateTrivia(location, openParenSpace),
            body,
            block.GetValue(),
            context.GetHistory().CreateTrivia(location, trailingSpace));

        Node.NodeList children = function.GetChildren();
        // Every component after the opener becomes a child of the function, in its original order.
        for (int index = openerIndex + 1; index <= components.Count - 1; index++)
            children.AddNode(CharHelpers.ToNode(components[index]));

        // Drops the opener and everything after it, then puts the single function node in their
        // place.
        components.RemoveRange(openerIndex, components.Count - openerIndex);
        components.Add((ComponentBase)function);

        LinkedListNode<Node4> previous = openerNode;
        // Clears Active on every older single-character '[' opener, so none of them can later
        // begin another function through this rule.
        while ((previous = previous.Previous) != null)
        {
            if (previous.Value.GetLength() == 1 && previous.Value.GetText()[0] == '[')
            {
                Node4 bracket = previous.Value;
                bracket.SetState(bracket.GetState() & ~TagState.Active);
            }
        }

        LinkedListNode<Node4> next;
        // Removes open nodes newer than the opener first, then the opener itself, leaving the list
        // ending at the opener's predecessor.
        while ((next = openerNode.Next) != null)
            context.GetOpenNodes().Remove(next);

        context.GetOpenNodes().Remove(openerNode);
        context.SetCurrentNode(null);
        return FilterResult.Matched;
    }

    public override bool IsMatch(IDocumentNode3 node)
    {
        // Matches when the next character at the node's location is '['.
        return node.GetDocumentLocation().ReadChar() == '[';
    }

    public override FilterResult Filter(IDocumentNode3 node)
    {
        CharSequence text = SequenceFilter.Capture(node.GetDocumentLocation());
        // New openers start Active, which CreateToken checks before it accepts a function.
        Node4 opener = new Node4(node.GetStyleSheet(), text, TagState.Active | TagState.Opener);
        node.AttachEvent(opener);
        return FilterResult.Matched;
    }

    /// <summary>
    /// Restores the stream to the given position before reporting failure, so a partial read leaves
    /// no trace.
    /// </summary>
    private FilterResult Fail(CharStream stream, int position)
    {
        stream.SetPosition(position);
        return FilterResult.Failed;
    }
}

[ComVisible(true)]
[Config(ElementFlags.Container)]
internal sealed partial class ElementList : ListNodeBase
{
    internal override string DisplayName
    {
        get { return StringTable2.GetString2(2121830678); }
    }

    internal static ElementList Create(Context4 context)
    {
        return new ElementList(context);
    }

    public IEnumerable<IElementA> OfTypeItems()
    {
        return GetChildren().OfType<IElementA>();
    }

    /// <summary>
    /// Adds the item as a child and returns the same item so the call can be used inline.
    /// </summary>
    public IElementA VisitRpk(IElementA item)
    {
        AddChild(item);
        return item;
    }

    /// <summary>
    /// Adds the item as a child and returns the same item so the call can be used inline.
    /// </summary>
    public ElementB VisitRu(ElementB item)
    {
        AddChild(item);
        return item;
    }

    /// <summary>
    /// Accepts IElementA and ElementB children and throws for any other node type, so OfTypeItems
    /// covers every IElementA child.
    /// </summary>
    protected override void ValidateNodeKind(Node node)
    {
        if (node is IElementA)
            return;
        if (node is ElementB)
            return;
        throw ExceptionFactory.InvalidChildNode();
    }
}

internal sealed class DimensionSpec : AttributeBase
{
    /// <summary>
    /// primary starts at a large negative value. secondary starts at -1, which ToString treats as
    /// absent.
    /// </summary>
    private float primary = -1.0737418e+09f;
    private float secondary = -1f;

    public DimensionSpec()
    {
    }

    public override string KeyName
    {
        get { return StringTable2.GetString2(2121777101); }
    }

    public float GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(float value)
    {
        primary = value;
    }

    public float GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(float value)
    {
        secondary = value;
    }

    /// <summary>
    /// Skips the first two characters of value and splits the rest on a separator from the string
    /// table. The first token sets primary and an optional second token sets secondary. Input of
    /// two characters or fewer leaves both fields unchanged, and the result is 0 in every case.
    /// </summary>
    public override int ParseValue(string value)
    {
        if (value.Length > 2)
        {
            StringTokenizer tokenizer = new StringTokenizer(value.Substring(2), StringTable2.GetString2(2121777037));
            primary = float.Parse(tokenizer.NextToken(), AttributeBase.NumberFormat);
            if (tokenizer.HasMoreTokens())
                secondary = float.Parse(tokenizer.NextToken(), AttributeBase.NumberFormat);
        }
        return 0;
    }

    public override void ApplyTo(IOutputBuffer buffer)
    {
        // Sends both values to the header's LineTo, including secondary when it is still the -1
        // default.
        buffer.GetHeader().LineTo(primary, secondary);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(2121777101));
        builder.Append(FormatValue(primary, null));
        // secondary is written only when it is above -1. With the defaults, only the key name,
        // primary and ';' are produced.
        if (secondary > -1f)
        {
            builder.Append(',');
            builder.Append(FormatValue(secondary, null));
        }
        builder.Append(';');
        return builder.ToString();
    }
}

internal sealed class DimensionPair : AttributeBase
{
    /// <summary>
    /// Both coordinates start at the same large negative value, which ApplyTo uses to tell that a
    /// coordinate was never set.
    /// </summary>
    private float start = -1.0737418e+09f;
    private float end = -1.0737418e+09f;

    public DimensionPair()
    {
    }

    public override string KeyName
    {
        get { return StringTable2.GetString2(2121776667); }
    }

    public float GetStart()
    {
        return start;
    }

    public void SetStart(float value)
    {
        start = value;
    }

    public float GetEnd()
    {
        return end;
    }

    public void SetEnd(float value)
    {
        end = value;
    }

    /// <summary>
    /// Like DimensionSpec.ParseValue, it skips the first two characters and splits on the same
    /// separator, but here two tokens are read unconditionally, one for start and one for end.
    /// </summary>
    public override int ParseValue(string value)
    {
        if (value.Length > 2)
        {
            StringTokenizer tokenizer = new StringTokenizer(value.Substring(2), StringTable2.GetString2(2121777037));
            start = float.Parse(tokenizer.NextToken(), AttributeBase.NumberFormat);
            end = float.Parse(tokenizer.NextToken(), AttributeBase.NumberFormat);
        }
        return 0;
    }

    public override void ApplyTo(IOutputBuffer buffer)
    {
        // Moves only when both coordinates are above their initial value, so a pair that was never
        // parsed or set writes nothing.
        if (start > -1.0737418e+09f && end > -1.0737418e+09f)
            buffer.GetHeader().MoveTo(start, end, true, false);
    }

    public override string ToString()
    {
        // Always writes both coordinates, as key name, start, ',', end, ';'.
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(2121776667));
        builder.Append(FormatValue(start, null));
        builder.Append(',');
        builder.Append(FormatValue(end, null));
        builder.Append(';');
        return builder.ToString();
    }
}

internal sealed class JsDate : ResultValue2
{
    /// <summary>
    /// Milliseconds from the Unix epoch in UTC, stored as a double so it can be NaN or infinite.
    /// </summary>
    private double milliseconds;

    public JsDate(EvaluationContext2 context, double value)
        : base(context, JsValueKind.Date, JsTypeFlags2.Object)
    {
        SetMilliseconds(value);
    }

    /// <summary>
    /// The span from the epoch to DateTime.MaxValue in milliseconds, the upper limit ToDateTime can
    /// convert.
    /// </summary>
    private static readonly double MaxMilliseconds =
        (DateTime.MaxValue - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

    /// <summary>
    /// Negative span from DateTime.MinValue to the epoch, the lower conversion limit.
    /// </summary>
    private static readonly double MinMilliseconds =
        -(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) - DateTime.MinValue).TotalMilliseconds;

    public DateTime ToDateTime()
    {
        // For example, 86400000 milliseconds falls in range and converts to one day after the
        // epoch.
        if (IsInRange())
            return DateTimeFunctions.UnixEpoch.AddMilliseconds(GetMilliseconds());

        // Out-of-range values go to ThrowRangeError. DateTime.MinValue is returned only if that
        // call returns.
        ErrorReporter.ThrowRangeError(CompilationHost.GetRealm(), null);
        return DateTime.MinValue;
    }

    public double GetMilliseconds()
    {
        return milliseconds;
    }

    internal void SetMilliseconds(double value)
    {
        milliseconds = value;
    }

    /// <summary>
    /// NaN fails the first test. Positive infinity fails the upper bound and negative infinity
    /// fails the lower bound, so only finite values inside the DateTime range pass.
    /// </summary>
    internal bool IsInRange()
    {
        if (double.IsNaN(GetMilliseconds()))
            return false;
        if (!(GetMilliseconds() <= MaxMilliseconds))
            return false;
        return GetMilliseconds() >= MinMilliseconds;
    }

    public override string ToString()
    {
        // NaN and infinities are handled before ToDateTime so they give fixed strings instead of a
        // range error. Finite values outside the range still reach ToDateTime.
        if (double.IsNaN(GetMilliseconds()))
            return StringTable2.GetString2(2121420603);
        if (double.IsInfinity(GetMilliseconds()))
            return StringTable2.GetString2(2121682759);
        return ToDateTime().ToString(StringTable2.GetString2(2121106054), CultureInfo.InvariantCulture);
    }
}

internal sealed partial class IdentifierRef : ReferenceNodeBase
{
    /// <summary>
    /// A token kind of 0 takes the plain identifier's name. Any other kind takes the private
    /// identifier's value.
    /// </summary>
    public static IdentifierRef Create(NumericHelper source)
    {
        if (source.GetToken().GetKind() == 0)
            return new IdentifierRef(source.GetIdentifier().GetName());
        return new IdentifierRef(source.GetPrivateIdentifier().GetValue());
    }
}

internal sealed class OperatorExpression : NodeEvaluator
{
    private readonly NodeEvaluator operand;
    private readonly UnaryOperator unaryOperator;

    private OperatorExpression(ExpressionInfo info)
        : base(info)
    {
        operand = NodeEvaluator.Create(info.GetArgument());
        unaryOperator = info.GetOperator();
    }

    /// <summary>
    /// Shared across threads and keyed by operator name and CLR type. A null lookup result is
    /// stored too, so a type without the operator is not searched again under the same key.
    /// </summary>
    private static readonly ConcurrentDictionary<OperatorKey, InvocableMethod> MethodCache =
        new ConcurrentDictionary<OperatorKey, InvocableMethod>();

    /// <summary>
    /// Folds at build time. An existing constant is reused directly. A unary minus on a literal
    /// that ConstantFactory can convert is negated once, recorded on info and returned as a
    /// constant. Every other case is evaluated at run time.
    /// </summary>
    internal static NodeEvaluator Create(ExpressionInfo info)
    {
        ScriptValue constant = info.GetConstantValue() as ScriptValue;
        if (!ReferenceEquals(constant, null))
            return new ConstantExpression(info, constant);

        if (info.GetOperator() == UnaryOperator.Minus)
        {
            LiteralToken literal = info.GetArgument() as LiteralToken;
            if (literal != null)
            {
                ScriptValue value = ConstantFactory.FromLiteral(literal);
                if (value != null)
                {
                    ScriptValue negated = Negate(value);
                    info.SetConstantValue(negated);
                    return new ConstantExpression(info, negated);
                }
            }
        }

        return new OperatorExpression(info);
    }

    public override ScriptValue Evaluate(EvalContext2 context)
    {
        // Records the source node before evaluating, while EvaluateCore skips this.
        context.LastEvaluated = SourceNode;
        return EvaluateOperator(context);
    }

    protected override object EvaluateCore(EvalContext2 context)
    {
        return EvaluateOperator(context);
    }

    private ScriptValue EvaluateOperator(EvalContext2 context)
    {
        EvaluationContext2 engine = context.Engine;
        switch (unaryOperator)
        {
            case UnaryOperator.Plus:
            {
                ScriptValue value = operand.Evaluate(context);
                // When overloading is enabled, each operator first tries a one-parameter CLR
                // special-name method on the operand's native type and uses its result if one is
                // found.
                if (context.OperatorOverloadingEnabled)
                {
                    ScriptValue result;
                    if (TryInvokeOperator(context, value, StringTable2.GetString2(2121093612), out result))
                        return result;
                }
                return (ScriptValue)ValueConverter.ToNumber(value);
            }
            case UnaryOperator.Minus:
            {
                ScriptValue value = operand.Evaluate(context);
                if (context.OperatorOverloadingEnabled)
                {
                    ScriptValue result;
                    if (TryInvokeOperator(context, value, StringTable2.GetString2(2121093599), out result))
                        return result;
                }
                return Negate(value);
            }
            case UnaryOperator.BitwiseNot:
            {
                ScriptValue value = operand.Evaluate(context);
                if (context.OperatorOverloadingEnabled)
                {
                    ScriptValue result;
                    if (TryInvokeOperator(context, value, StringTable2.GetString2(2121093174), out result))
                        return result;
                }
                // Numbers are complemented as 32-bit integers, so 5 gives -6. Other numeric
                // results are complemented as BigInteger.
                ScriptValue numeric = ValueConverter.ToNumeric(value);
                if (ValueChecks.IsNumber(numeric))
                    return NumberValue.FromNumber(~ValueConverter.ToInt32(numeric));
                return BigIntValue.Create(~ValueChecks.AsBigInteger(numeric));
            }
            case UnaryOperator.LogicalNot:
            {
                ScriptValue value = operand.Evaluate(context);
                if (context.OperatorOverloadingEnabled)
                {
                    ScriptValue result;
                    if (TryInvokeOperator(context, value, StringTable2.GetString2(2121093166), out result))
                        return result;
                }
                if (ValueConverter.ToBoolean(value))
                    return BooleanValue.False;
                return BooleanValue.True;
            }
            case UnaryOperator.Delete:
            {
                // A result that is not a Reference, such as a literal, counts as deleted and
                // yields true.
                Reference reference = operand.EvaluateWith(context) as Reference;
                if (reference == null)
                    return BooleanValue.True;

                // An unresolvable name is a syntax error under strict mode. Otherwise the
                // reference goes back to the pool and the result is true.
                if (reference.IsUnresolvable())
                {
                    if (reference.IsStrict())
                        ErrorReporter.ThrowSyntaxError(engine.GetRealm(), StringTable2.GetString2(2121161094));
                    engine.ReferencePool.Return(reference);
                    return BooleanValue.True;
                }

                ScriptValue propertyName = reference.GetReferencedName();
                if (reference.IsPropertyReference())
                {
                    if (reference.IsSuperReference())
                        ErrorReporter.ThrowReferenceError(engine.GetRealm(), reference);

                    // The base is converted to an object so primitive bases can be used for the
                    // delete.
                    ResultValue2 target = ValueConverter.ToObject(engine.GetRealm(), reference.GetBase());
                    bool deleted = target.Delete(propertyName);
                    if (!deleted)
                    {
                        // A failed delete throws a TypeError if the reference is strict, or if the
                        // current scope is strict and the own property is non-configurable. In
                        // other cases the result is false.
                        if (reference.IsStrict())
                            ErrorReporter.ThrowTypeError(engine.GetRealm(), string.Format(StringTable2.GetString2(2121093122), propertyName, target));
                        if (ExecutionScope.IsStrict() && !ValueChecks.AsObject(reference.GetBase()).GetOwnProperty(propertyName).IsConfigurable())
                            ErrorReporter.ThrowTypeError(engine.GetRealm(), string.Format(StringTable2.GetString2(2121093122), propertyName, target));
                    }
                    // The reference returns to the pool on both the success and failure paths
                    // before the result is produced.
                    engine.ReferencePool.Return(reference);
                    if (!deleted)
                        return BooleanValue.False;
                    return BooleanValue.True;
                }

                // Deleting a binding reference is a syntax error under strict mode. Otherwise the
                // base is treated as a Binding3.
                if (reference.IsStrict())
                    ErrorReporter.ThrowSyntaxError(engine.GetRealm(), (string)null);

                Binding3 binding = (Binding3)reference.GetBase();
                // The name is taken before the reference goes back to the pool, so the delete does
                // not read from a pooled object.
                ScriptValue name = propertyName;
                engine.ReferencePool.Return(reference);
                if (!binding.DeleteBinding(name.ToString()))
                    return BooleanValue.False;
                return BooleanValue.True;
            }
            case UnaryOperator.Void:
                operand.Evaluate(context);
                return NoValue.Undefined;
            case UnaryOperator.TypeOf:
            {
                object evaluated = operand.EvaluateWith(context);
                ScriptValue value;
                Reference reference = evaluated as Reference;
                if (reference != null)
                {
                    // An unresolvable reference gives the same string as undefined instead of
                    // throwing.
                    if (reference.IsUnresolvable())
                    {
                        engine.ReferencePool.Return(reference);
                        return StringValue.PresetG;
                    }
                    value = engine.GetValue(reference, true);
                }
                else
                {
                    value = (ScriptValue)evaluated;
                }

                if (ValueChecks.IsUndefined(value))
                    return StringValue.PresetG;
                if (ValueChecks.IsNull(value))
                    return StringValue.PresetH;

                switch (value.GetValueType())
                {
                    case JsTypeFlags.Boolean:
                        return StringValue.PresetJ;
                    case JsTypeFlags.Number:
                        return StringValue.PresetL;
                    case JsTypeFlags.BigInt:
                        return StringValue.PresetM;
                    case JsTypeFlags.String:
                        return StringValue.PresetK;
                    case JsTypeFlags.Symbol:
                        return StringValue.PresetN;
                    default:
                        // Values with no primitive type flag give PresetI when they are reference
                        // values and PresetH otherwise, the same string as null.
                        if (value.IsReferenceValue())
                            return StringValue.PresetI;
                        return StringValue.PresetH;
                }
            }
        }

        // Reached only for an operator not handled by the switch.
        ErrorReporter.ThrowInvalidOperation((string)null);
        return null;
    }

    /// <summary>
    /// Small integers are negated directly. Zero is excluded because its negation must be negative
    /// zero, and int.MinValue is excluded because -2147483648 * -1 overflows int, so both go
    /// through the double path. Other numbers give NaN or the negated double, and non-number
    /// numerics are negated as BigInteger.
    /// </summary>
    private static ScriptValue Negate(ScriptValue value)
    {
        if (ValueChecks.IsInteger(value))
        {
            int integer = ValueChecks.AsInt32(value);
            if (integer != 0 && integer != int.MinValue)
                return NumberValue.FromNumber(integer * -1);
        }

        value = ValueConverter.ToNumeric(value);
        if (ValueChecks.IsNumber(value))
        {
            double number = ((NumberValue)value).Value;
            if (!double.IsNaN(number))
                return NumberValue.FromNumber(number * -1d);
            return NumberValue.NaN;
        }

        return BigIntValue.Create(BigInteger.Negate(ValueChecks.AsBigInteger(value)));
    }

    /// <summary>
    /// Returns false when the value has no native object or its type has no matching method.
    /// Otherwise it calls the method statically with the script value as its single argument.
    /// </summary>
    internal static bool TryInvokeOperator(EvalContext2 context, ScriptValue value, string methodName, out ScriptValue result)
    {
        object native = value.ToNativeValue();
        if (native != null)
        {
            Type type = native.GetType();
            ScriptValue[] arguments = new ScriptValue[] { value };
            OperatorKey key = new OperatorKey(methodName, type);
            InvocableMethod method = MethodCache.GetOrAdd(key, FindOperatorMethod(type, methodName));
            if (method != null)
            {
                result = method.InvokeWithArguments(context.Engine, null, arguments);
                return true;
            }
        }

        result = null;
        return false;
    }

    /// <summary>
    /// Takes the first special-name method with the given name and exactly one parameter. Later
    /// overloads with the same name are not considered.
    /// </summary>
    private static InvocableMethod FindOperatorMethod(Type type, string methodName)
    {
        MethodInfo found = null;
        foreach (MethodInfo method in ReflectionExtensions.GetSpecialNameMethods(type))
        {
            if (method.Name != methodName || method.GetParameters().Length != 1)
                continue;
            found = method;
            break;
        }

        if (found != null)
            return new InvocableMethod(found);
        return null;
    }

    /// <summary>
    /// Cache key pairing an operator method name with the operand's CLR type.
    /// </summary>
    private struct OperatorKey
    {
        private readonly string methodName;
        private readonly Type operandType;

        public OperatorKey(string methodName, Type operandType)
        {
            this.methodName = methodName;
            this.operandType = operandType;
        }

        public string GetMethodName()
        {
            return methodName;
        }

        public Type GetOperandType()
        {
            return operandType;
        }

        public void Deconstruct(out string methodName, out Type operandType)
        {
            methodName = GetMethodName();
            operandType = GetOperandType();
        }
    }
}
