/*
 * Evaluates assignment expressions. Create sends a plain assignment to ExpressionEvaluator when
 * the target is a ValueNode2 and to PropertyAssignmentNode otherwise; every other operator comes
 * here. EvaluateCore resolves the left side to a Reference, reads its current value and computes
 * the new value from the right side. It then writes the result back through the engine and returns
 * it. The logical operators can return early without evaluating the right side or writing.
 * PropertyAssignmentNode first tries to store straight into a scope binding found by symbol, and
 * falls back to the reference path when none is found.
 */
using System;
using System.Linq;
using System.Numerics;

/// <summary>Represents a compound assignment expression.</summary>
internal sealed class CompoundAssignmentNode : NodeEvaluator {
	private readonly NodeEvaluator left;
	private readonly NodeEvaluator right;
	private readonly AssignmentOperator operatorKind;

	/// <summary>
	/// Both child evaluators are built once here; the operator kind alone selects the branch in
	/// EvaluateCore.
	/// </summary>
	private CompoundAssignmentNode(BinaryExpressionSource expression) : base(expression) {
		left = NodeEvaluator.Create((Node2)expression.akdk());
		right = NodeEvaluator.Create(expression.akdm());
		operatorKind = expression.akdi();
	}

	internal static NodeEvaluator Create(BinaryExpressionSource expression) {
		if (expression.akdi() == AssignmentOperator.Assign) {
			return expression.akdk() is ValueNode2 ? (NodeEvaluator)new ExpressionEvaluator(expression) : new PropertyAssignmentNode(expression);
		}

		return new CompoundAssignmentNode(expression);
	}

	protected override object EvaluateCore(EvalContext2 context) {
		// The left side must evaluate to a Reference; any other result is reported through
		// ErrorReporter.bvpi.
		Reference reference = left.EvaluateWith(context) as Reference;
		if (reference == null)
			ErrorReporter.bvpi(context.enbx.fvnw(), StringTable2.GetString2(2121096655));

        EvaluationContext2 engine = context.enbx;
        ScriptValue value = context.enbx.fvor(reference, false);

        bool reuseCompoundAssignValue = false;
        ScriptValue rightValue = null;
        // When context.enca is set, operators that map to an operator string are offered to
        // wqn.fwru with both operand values. If it returns true, its result becomes the new value
        // and the built-in arithmetic below is skipped. Exponentiation and plain assignment get no
        // string and always take the built-in path.
        if (context.enca) {
            string compoundOperator = null;
            switch (operatorKind) {
                case AssignmentOperator.PlusAssign: compoundOperator = StringTable2.GetString2(2121096203); break;
                case AssignmentOperator.MinusAssign: compoundOperator = StringTable2.GetString2(2121096317); break;
                case AssignmentOperator.TimesAssign: compoundOperator = StringTable2.GetString2(2121096274); break;
                case AssignmentOperator.DivideAssign: compoundOperator = StringTable2.GetString2(2121096260); break;
                case AssignmentOperator.ModuloAssign: compoundOperator = StringTable2.GetString2(2121096374); break;
                case AssignmentOperator.BitwiseAndAssign: compoundOperator = StringTable2.GetString2(2121096359); break;
                case AssignmentOperator.BitwiseOrAssign: compoundOperator = StringTable2.GetString2(2121096347); break;
                case AssignmentOperator.BitwiseXorAssign: compoundOperator = StringTable2.GetString2(2121096334); break;
                case AssignmentOperator.LeftShiftAssign: compoundOperator = StringTable2.GetString2(2121096419); break;
                case AssignmentOperator.RightShiftAssign: compoundOperator = StringTable2.GetString2(2121096406); break;
                case AssignmentOperator.UnsignedRightShiftAssign: compoundOperator = StringTable2.GetString2(2121096394); break;
                case AssignmentOperator.ExponentiationAssign:
                case AssignmentOperator.Assign: break;
            }
            if (compoundOperator != null) {
                // The right value is kept in rightValue. If fwru declines, the cases below reuse
                // it instead of evaluating the right side a second time.
                ScriptValue value2 = rightValue = right.Evaluate(context);
                object overloaded;
                if (wqn.fwru(context, value, value2, compoundOperator, out overloaded)) {
                    value = ScriptValue.FromObject(context.enbx, overloaded);
                    reuseCompoundAssignValue = true;
                }
            }
        }
        if (!reuseCompoundAssignValue) {
            switch (operatorKind) {
                case AssignmentOperator.PlusAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    // Two operands that pass BothIntegers are combined as longs taken from edpz.
                    if (BothIntegers(value, value3))
                        value = (ScriptValue)((long)ValueChecks.edpz(value) + (long)ValueChecks.edpz(value3));
                    else {
                        // Otherwise both sides become primitives first. If either passes edpl, the
                        // result is text: the left StringValue is reused when it already is one,
                        // else its crgc text is wrapped, and the right is appended.
                        ScriptValue primitive = ValueConverter.crfa(value, JsTypeFlags.None);
                        ScriptValue primitive2 = ValueConverter.crfa(value3, JsTypeFlags.None);
                        if (ValueChecks.edpl(primitive) || ValueChecks.edpl(primitive2)) {
                            StringValue stringBuffer = primitive as StringValue;
                            if (stringBuffer == null)
                                stringBuffer = new StringValue.MutableText(ValueConverter.crgc(primitive), 0);
                            value = stringBuffer.Append(primitive2);
                        } else if (!ValueChecks.edpn(primitive) && !ValueChecks.edpn(primitive2))
                            value = (ScriptValue)(ValueConverter.crff(primitive) + ValueConverter.crff(primitive2));
                        else
                            value = (ScriptValue)(ValueConverter.crft(primitive) + ValueConverter.crft(primitive2));
                    }
                    break;
                }
                case AssignmentOperator.MinusAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    if (BothIntegers(value, value3))
                        value = (ScriptValue)((long)ValueChecks.edpz(value) - (long)ValueChecks.edpz(value3));
                    else if (!ValueChecks.edpn(value) && !ValueChecks.edpn(value3))
                        value = NumberValue.chey(ValueConverter.crff(value) - ValueConverter.crff(value3));
                    else
                        value = NumberValue.chey((ScriptValue)(ValueConverter.crft(value) - ValueConverter.crft(value3)));
                    break;
                }
                case AssignmentOperator.TimesAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    if (BothIntegers(value, value3))
                        value = (ScriptValue)((long)ValueChecks.edpz(value) * (long)ValueChecks.edpz(value3));
                    else if (ValueChecks.edpf(value) || ValueChecks.edpf(value3))
                        value = NoValue.dvhp;
                    else if (!ValueChecks.edpn(value) && !ValueChecks.edpn(value3))
                        value = (ScriptValue)(ValueConverter.crff(value) * ValueConverter.crff(value3));
                    else
                        value = (ScriptValue)(ValueConverter.crft(value) * ValueConverter.crft(value3));
                    break;
                }
                case AssignmentOperator.DivideAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    // Division and its edge cases are left to Divide.
                    value = Divide(context, value, value3);
                    break;
                }
                case AssignmentOperator.ModuloAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    // An operand passing edpf gives NoValue.dvhp; otherwise the remainder is taken
                    // on the crff values.
                    if (ValueChecks.edpf(value) || ValueChecks.edpf(value3))
                        value = NoValue.dvhp;
                    else if (!BothIntegers(value, value3))
                        value = (ScriptValue)(ValueConverter.crff(value) % ValueConverter.crff(value3));
                    else
                        value = (ScriptValue)(ValueConverter.crff(value) % ValueConverter.crff(value3));
                    break;
                }
                case AssignmentOperator.BitwiseAndAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    // The bitwise operators convert both sides with crfl before combining.
                    value = (ScriptValue)(ValueConverter.crfl(value) & ValueConverter.crfl(value3));
                    break;
                }
                case AssignmentOperator.BitwiseOrAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    value = (ScriptValue)(ValueConverter.crfl(value) | ValueConverter.crfl(value3));
                    break;
                }
                case AssignmentOperator.BitwiseXorAssign: {
                    ScriptValue value3 = rightValue ?? right.Evaluate(context);
                    value = (ScriptValue)(ValueConverter.crfl(value) ^ ValueConverter.crfl(value3));
                    break;
                }
                case AssignmentOperator.LeftShiftAssign: {
                    ScriptValue by = rightValue ?? right.Evaluate(context);
                    // Only the low five bits of the shift count are used, so a count of 33 shifts
                    // by 1.
                    value = (ScriptValue)(ValueConverter.crfl(value) << ((int)ValueConverter.crfm(by) & 31));
                    break;
                }
                case AssignmentOperator.RightShiftAssign: {
                    ScriptValue by = rightValue ?? right.Evaluate(context);
                    value = (ScriptValue)(ValueConverter.crfl(value) >> ((int)ValueConverter.crfm(by) & 31));
                    break;
                }
                case AssignmentOperator.UnsignedRightShiftAssign: {
                    ScriptValue by = rightValue ?? right.Evaluate(context);
                    // The cast to uint before shifting brings in zeros from the left. A value of
                    // -1 becomes 0xFFFFFFFF, and a count of 28 yields 15.
                    value = (ScriptValue)((uint)ValueConverter.crfl(value) >> ((int)ValueConverter.crfm(by) & 31));
                    break;
                }
                case AssignmentOperator.NullishAssign:
                    // On short-circuit the logical forms return the current value untouched, with
                    // no right evaluation and no write-back. ??= proceeds only when edpg holds,
                    // &&= only when crfd is true, and ||= only when crfd is false.
                    if (!ValueChecks.edpg(value))
                        return value;

                    value = EvaluateAndName(context, right);
                    break;
                case AssignmentOperator.AndAssign:
                    if (!ValueConverter.crfd(value))
                        return value;

                    value = EvaluateAndName(context, right);
                    break;
                case AssignmentOperator.OrAssign:
                    if (ValueConverter.crfd(value))
                        return value;

                    value = EvaluateAndName(context, right);
                    break;
                case AssignmentOperator.ExponentiationAssign: {
                    // Exponentiation evaluates the right side itself, since it never takes part in
                    // the overload attempt above.
                    ScriptValue value3 = right.Evaluate(context);
                    if (!ValueChecks.edpn(value) && !ValueChecks.edpn(value3))
                        value = NumberValue.chey(Math.Pow(ValueConverter.crff(value), ValueConverter.crff(value3)));
                    else {
                        // BigInteger.Pow needs an int exponent, so an exponent outside the int
                        // range is reported through bvpl first.
                        BigInteger exponent = ValueConverter.crft(value3);
                        if (exponent > Int32.MaxValue || exponent < Int32.MinValue)
                            ErrorReporter.bvpl(context.enbx.fvnw(), StringTable2.GetString2(2121096998));

                        value = BigIntValue.guqd(BigInteger.Pow(ValueConverter.crft(value), (int)exponent));
                    }

                    break;
                }
                default:
                    // An operator not handled above is reported, and null is returned with nothing
                    // written.
                    ErrorReporter.bvpo(null);
                    return null;
            }
        }

        // Write-back and the fcus call run only on the arithmetic paths and on logical forms that
        // did not short-circuit.
        engine.fvot(reference, value);
        engine.fvmx.fcus(reference);

        return value;
	}

	/// <summary>
	/// Evaluates the right side. When the right node passes IsBoundaryNode and the left side is an
	/// identifier, it calls dgxp on the result with the identifier's brih value. The cast expects
	/// such a result to be a FunctionBase.
	/// </summary>
	private ScriptValue EvaluateAndName(EvalContext2 context, NodeEvaluator rhsExpr) {
		ScriptValue value = rhsExpr.Evaluate(context);

		if (SyntaxHelpers.IsBoundaryNode<Node2>(rhsExpr.elav)) {
			if (left.elav.__n731c5122cc5a9406caf57605() == NodeKind3.Identifier) {
				((FunctionBase)value).dgxp((ScriptValue)((IdentifierNode)left.elav).brih(), null, false);
			}
		}

		return value;
	}

	/// <summary>
	/// Handles plain assignment to targets that are not ValueNode2. The children are built in
	/// Prepare rather than in the constructor, and symbol is set only when the left side is a
	/// SymbolReference.
	/// </summary>
	internal sealed class PropertyAssignmentNode : NodeEvaluator {
		private NodeEvaluator leftNode;
		private NodeEvaluator rightNode;
		private SymbolReference symbol;
		private bool isRestricted;

		public PropertyAssignmentNode(BinaryExpressionSource expression) : base(expression) {
			elau = false;
		}

		protected override void Prepare(EvalContext2 context) {
			var assignment = (BinaryExpressionSource) elav;
			leftNode = NodeEvaluator.Create((Node2)assignment.akdk());
			symbol = leftNode as SymbolReference;
			isRestricted = symbol != null && symbol.dnzk();
			rightNode = NodeEvaluator.Create(assignment.akdm());
		}

		protected override object EvaluateCore(EvalContext2 context) {
			object result = null;
			// SetMemberValue returns null when no binding holds the symbol; the ?? then falls back
			// to the general reference path.
			if (symbol != null)
				result = SetMemberValue(context, symbol, rightNode, isRestricted);

			return result ?? AssignReference(context);
		}

		private ScriptValue AssignReference(EvalContext2 context) {
			EvaluationContext2 engine = context.enbx;
			Reference reference = leftNode.EvaluateWith(context) as Reference;
			if (reference == null)
				ErrorReporter.bvpi(engine.fvnw(), StringTable2.GetString2(2121096655));

            // The reference is resolved and gdhb is called on it before the right side runs, so
            // the left side is settled first.
            reference.gdhb(engine.fvnw());

			ScriptValue value = rightNode.Evaluate(context);
            engine.fvot(reference, value);
            engine.fvmx.fcus(reference);
			
			return value;
		}

		/// <summary>
		/// Looks up the symbol's binding with dlfp, starting from engine.fvnv().aoil. In strict
		/// mode a restricted symbol is reported through bvpg before the right side runs. When
		/// context.encg() is true, the value is returned without being stored. Otherwise the value
		/// goes through CloneIfNeeded and gets dgxp with the symbol's dinj if the right node is
		/// function-like. It is then stored in the binding with the strict flag.
		/// </summary>
		internal static object SetMemberValue(
			EvalContext2 context,
			SymbolReference expression,
			NodeEvaluator right,
			bool restricted) {
			ScriptValue value;
			EvaluationContext2 engine = context.enbx;
			Binding3 env = engine.fvnv().aoil;
			bool strict = ExecutionScope.euvy();
			Binding3 binding;
			if (ScopeHelper.dlfp(env, expression.dnzj(), out binding)) {
				if (strict && restricted) {
					ErrorReporter.bvpg(engine.fvnw(), StringTable2.GetString2(2121096235));
				}

				value = right.Evaluate(context);
				if (context.encg())
					return value;

				value = value.CloneIfNeeded();
				if (SyntaxHelpers.IsFunctionLike<Node2>(right.elav))
					((FunctionBase)value).dgxp(expression.dnzj().dinj, null, false);

				binding.__n23910b12da97da733da995ba(expression.dnzj(), value, strict);
				return value;
			}

			return null;
		}
	}
}
