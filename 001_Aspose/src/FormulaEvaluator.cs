/*
 * Turns a formula string into a postfix instruction list and runs it on a stack, with three
 * interpretations sharing one compiled program. Tokenize splits the text, and Compile
 * shift-reduces the tokens into instructions whose Push and Field entries index the operands list.
 * Each Evaluate method compiles on first use and then walks the instructions: EvaluateNumber
 * computes a float, EvaluateValue infers an EvalValue through LengthAnalysis, and EvaluateDetailed
 * propagates TaggedValue flags. Names that are not built-in function names are looked up through
 * the source shape. Any failure sets errorCode, which never resets, so later calls of every
 * Evaluate method return their default at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class FormulaEvaluator
{
	[FieldFlag]
	private PathShape5 source;

	private string expression;

	/// <summary>
	/// Set only by Compile: true when the token stack ended as one value under the end sentinel.
	/// </summary>
	private bool compiled;

	/// <summary>
	/// Set after the first successful Compile so all three evaluators reuse instructions and
	/// operands without compiling again.
	/// </summary>
	private bool parsed;

	/// <summary>
	/// 0 means usable; 1 is a failed compile, 2 a program that was not compiled, and 3 a stack
	/// underflow at a call or leftover values at the end.
	/// </summary>
	private int errorCode;

	/// <summary>
	/// Postfix program. Push and Field carry an operands index and Call carries its argument count;
	/// arithmetic and Neg use the one-argument constructor.
	/// </summary>
	private System.Collections.Generic.List<Instruction> instructions = new System.Collections.Generic.List<Instruction>();

	/// <summary>
	/// Literal values and name strings, in the order Compile met them in the text.
	/// </summary>
	private System.Collections.Generic.List<object> operands = new System.Collections.Generic.List<object>();

	internal FormulaEvaluator(PathShape5 source, string expression)
	{
		this.source = source;
		this.expression = expression;
	}

	internal string Expression()
	{
		return expression;
	}

	/// <summary>
	/// Runs the program with floats: literals come from operands, names from source.ResolveValue,
	/// and functions from CallFunction. On any error it records errorCode and returns 0.
	/// </summary>
	internal float EvaluateNumber()
	{
		if (errorCode != 0)
		{
			return 0F;
		}
		if (!parsed)
		{
			// Compile runs once per instance; after a failure errorCode blocks every retry.
			Token[] tokens = Tokenize(expression);
			if (!Compile(tokens))
			{
				errorCode = 1;
				return 0F;
			}
			parsed = true;
		}
		System.Collections.Stack stack = new System.Collections.Stack();
		int operand = 0;
		if (!compiled)
		{
			errorCode = 2;
			return 0F;
		}
		int index;
		for (index = 0; index < instructions.Count; index++)
		{
			Instruction instruction = instructions[index];
			// bdho is the instruction's operand: an operands index for Push and Field, an argument
			// count for Call.
			operand = instruction.bdho;
			switch (instruction.bdhn)
			{
				case OpCode.Push:
				{
					stack.Push(operands[operand]);
					break;
				}

				case OpCode.Neg:
				{
					float value = 0;
					// Neg goes through text. If DoubleFormatter.stv accepts the popped value's
					// string, NumberFormatter.aped's value is negated; otherwise 0 is pushed, not
					// the negated input.
					string text = stack.Pop().ToString();
					if (DoubleFormatter.stv(text))
					{
						value = -(float)NumberFormatter.aped(text);
					}
					stack.Push(value);
					break;
				}

				case OpCode.Add:
				{
					float right = (float)stack.Pop();
					float left = (float)stack.Pop();
					stack.Push(left + right);
					break;
				}

				case OpCode.Sub:
				{
					float right = (float)stack.Pop();
					float left = (float)stack.Pop();
					stack.Push(left - right);
					break;
				}

				case OpCode.Mult:
				{
					float right = (float)stack.Pop();
					float left = (float)stack.Pop();
					stack.Push(left * right);
					break;
				}

				case OpCode.Div:
				{
					float divisor = (float)stack.Pop();
					float dividend = (float)stack.Pop();
					// Division by zero yields 0 instead of infinity or NaN, e.g. 6/0 pushes 0.
					stack.Push(divisor == 0 ? 0 : dividend / divisor);
					break;
				}

				case OpCode.Field:
				{
					string fieldName = operands[operand].ToString();
					// A name spelled like a built-in function pushes its FunctionKind as a marker,
					// which the following Call pops beneath its arguments. Any other name is
					// resolved to a number by the source shape.
					FunctionKind function = GetFunctionKind(fieldName);
					if (function == FunctionKind.Unknown)
					{
						float value = source.ResolveValue(fieldName);
						stack.Push(value);
					}
					else
					{
						stack.Push(function);
					}
					break;
				}

				case OpCode.Call:
				{
					// operand is the argument count. Arguments are popped last-first and inserted
					// at index 0, so arguments[0] is the leftmost: max(2,7) gives [2,7]. The
					// function marker is then the next item on the stack.
					if (stack.Count < operand)
					{
						errorCode = 3;
						return 0F;
					}
					System.Collections.Generic.List<float> arguments = new System.Collections.Generic.List<float>();
					for (; operand > 0; operand--)
					{
						float argument = (float)stack.Pop();
						arguments.Insert(0, argument);
					}
					float result = CallFunction((FunctionKind)stack.Pop(), arguments);
					stack.Push(result);
					break;
				}

				default:
				{
					break;
				}
			}
		}
		// A balanced program leaves exactly one value; any other count is an error.
		if (stack.Count != 1)
		{
			errorCode = 3;
			return 0F;
		}
		return (float)stack.Pop();
	}

	/// <summary>
	/// Same walk as EvaluateNumber, but it infers an EvalValue instead of a number. Every literal
	/// is Const, binary operators combine their operands through LengthAnalysis.CombineByOperator,
	/// and calls go to LengthAnalysis.InferFunctionLength. Errors return Const.
	/// </summary>
	internal EvalValue EvaluateValue()
	{
		if (errorCode != 0)
		{
			return EvalValue.Const;
		}
		if (!parsed)
		{
			Token[] tokens = Tokenize(expression);
			if (!Compile(tokens))
			{
				errorCode = 1;
				return EvalValue.Const;
			}
			parsed = true;
		}
		System.Collections.Stack stack = new System.Collections.Stack();
		int operand = 0;
		if (!compiled)
		{
			errorCode = 2;
			return EvalValue.Const;
		}
		int index;
		for (index = 0; index < instructions.Count; index++)
		{
			Instruction instruction = instructions[index];
			operand = instruction.bdho;
			switch (instruction.bdhn)
			{
				case OpCode.Push:
				{
					stack.Push(EvalValue.Const);
					break;
				}

				case OpCode.Add:
				case OpCode.Sub:
				case OpCode.Mult:
				case OpCode.Div:
				{
					EvalValue right = (EvalValue)stack.Pop();
					EvalValue left = (EvalValue)stack.Pop();
					stack.Push(LengthAnalysis.CombineByOperator(instruction.bdhn, left, right));
					break;
				}

				case OpCode.Field:
				{
					string fieldName = operands[operand].ToString();
					FunctionKind function = GetFunctionKind(fieldName);
					if (function == FunctionKind.Unknown)
					{
						EvalValue value = source.ResolveKind(fieldName);
						stack.Push(value);
					}
					else
					{
						stack.Push(function);
					}
					break;
				}

				case OpCode.Call:
				{
					if (stack.Count < operand)
					{
						errorCode = 3;
						return EvalValue.Const;
					}
					System.Collections.Generic.List<EvalValue> arguments = new System.Collections.Generic.List<EvalValue>();
					for (; operand > 0; operand--)
					{
						EvalValue argument = (EvalValue)stack.Pop();
						arguments.Insert(0, argument);
					}
					EvalValue result = LengthAnalysis.InferFunctionLength((FunctionKind)stack.Pop(), arguments);
					stack.Push(result);
					break;
				}

				// Neg has no case here, so it lands in default and the operand's EvalValue passes
				// through unchanged.
				default:
				{
					break;
				}
			}
		}
		if (stack.Count != 1)
		{
			errorCode = 3;
			return EvalValue.Const;
		}
		return (EvalValue)stack.Pop();
	}

	/// <summary>
	/// Evaluates with TaggedValue items that carry a payload plus IsVisible, IsDirty and ajme
	/// flags. name goes to source.EvaluateReference for each field and is compared with argument
	/// labels at calls. A payload is computed only when all inputs are visible, and several cases
	/// end the whole evaluation early, returning the value built so far.
	/// </summary>
	internal TaggedValue EvaluateDetailed(string name)
	{
		if (errorCode != 0)
		{
			return new TaggedValue();
		}
		if (!parsed)
		{
			Token[] tokens = Tokenize(expression);
			if (!Compile(tokens))
			{
				errorCode = 1;
				return new TaggedValue();
			}
			parsed = true;
		}
		System.Collections.Stack stack = new System.Collections.Stack();
		TaggedValue callResult;
		System.Collections.Generic.List<TaggedValue> arguments;
		int operand = 0;
		if (!compiled)
		{
			errorCode = 2;
			return new TaggedValue();
		}
		int index;
		for (index = 0; index < instructions.Count; index++)
		{
			Instruction instruction = instructions[index];
			operand = instruction.bdho;
			switch (instruction.bdhn)
			{
				case OpCode.Push:
				{
					stack.Push(new TaggedValue(false, true, operands[operand]));
					break;
				}

				case OpCode.Neg:
				{
					TaggedValue value = (TaggedValue)stack.Pop();
					if (value.Payload != null && DoubleFormatter.stv(value.Payload.ToString()))
					{
						value.Payload = -(float)NumberFormatter.aped(value.Payload.ToString());
					}
					stack.Push(value);
					break;
				}

				case OpCode.Add:
				case OpCode.Sub:
				case OpCode.Mult:
				{
					TaggedValue result = new TaggedValue();
					TaggedValue right = (TaggedValue)stack.Pop();
					TaggedValue left = (TaggedValue)stack.Pop();
					// Dirtiness spreads from either side, and ajme is ORed the same way. The
					// result gets a payload and becomes visible only when both sides are visible;
					// otherwise it stays as constructed.
					result.IsDirty = left.IsDirty || right.IsDirty;
					if (left.IsVisible && right.IsVisible)
					{
						if (instruction.bdhn == OpCode.Add)
						{
							result.Payload = (float)left.Payload + (float)right.Payload;
						}
						else if (instruction.bdhn == OpCode.Sub)
						{
							result.Payload = (float)left.Payload - (float)right.Payload;
						}
						else
						{
							result.Payload = (float)left.Payload * (float)right.Payload;
						}
						result.IsVisible = true;
					}
					result.ajme = left.ajme || right.ajme;
					stack.Push(result);
					break;
				}

				case OpCode.Div:
				{
					TaggedValue quotient = new TaggedValue();
					TaggedValue divisor = (TaggedValue)stack.Pop();
					TaggedValue dividend = (TaggedValue)stack.Pop();
					quotient.IsDirty = dividend.IsDirty || divisor.IsDirty;
					// A dirty divisor abandons the rest of the program: the stack is cleared and
					// the dirty, payload-less quotient becomes the method's result.
					if (divisor.IsDirty)
					{
						stack.Clear();
						return quotient;
					}
					if (divisor.IsVisible)
					{
						float divisorValue = (float)divisor.Payload;
						// A visible divisor nearly equal to either value tested through
						// ConversionHelper.AlmostEqual also ends evaluation with the empty
						// quotient.
						if (ConversionHelper.AlmostEqual(divisorValue, 100000) || ConversionHelper.AlmostEqual(divisorValue, 200000))
						{
							stack.Clear();
							return quotient;
						}
					}
					if (dividend.IsVisible && divisor.IsVisible)
					{
						float denominator = (float)divisor.Payload;
						// A zero divisor gives payload 0, e.g. 5/0 yields 0 and stays visible.
						if (denominator == 0)
						{
							quotient.Payload = 0f;
						}
						else
						{
							quotient.Payload = (float)dividend.Payload / denominator;
						}
						quotient.IsVisible = true;
					}
					quotient.ajme = dividend.ajme || divisor.ajme;
					stack.Push(quotient);
					break;
				}

				case OpCode.Field:
				{
					string fieldName = operands[operand].ToString();
					FunctionKind function = GetFunctionKind(fieldName);
					if (function == FunctionKind.Unknown)
					{
						TaggedValue reference = source.EvaluateReference(fieldName, name);
						stack.Push(reference);
					}
					else
					{
						stack.Push(function);
					}
					break;
				}

				case OpCode.Call:
				{
					callResult = new TaggedValue();
					if (stack.Count < operand)
					{
						errorCode = 3;
						return callResult;
					}
					arguments = new System.Collections.Generic.List<TaggedValue>();
					for (; operand > 0; operand--)
					{
						TaggedValue argument = (TaggedValue)stack.Pop();
						// The call result is dirty if any argument is.
						callResult.IsDirty |= argument.IsDirty;
						arguments.Insert(0, argument);
					}
					{
						FunctionKind function = (FunctionKind)stack.Pop();
						// For sin, cos, atan2 and sqrt, any argument whose Label equals name ends
						// evaluation with the call result, which carries only the dirty flag.
						if (function == FunctionKind.Sin || function == FunctionKind.Cos || function == FunctionKind.Atan2 || function == FunctionKind.Sqrt)
						{
							foreach (TaggedValue item in arguments)
							{
								if (item.Label == name)
								{
									stack.Clear();
									return callResult;
								}
							}
						}
						// A three-argument if with a visible condition returns the chosen branch
						// as the method's result, and no remaining instruction runs. A condition
						// above 0 picks the second argument, so if(1,a,b) gives a. With an
						// invisible condition it returns the bare call result.
						if (function == FunctionKind.If && arguments.Count == 3)
						{
							if (arguments[0].IsVisible)
							{
								if (ValueConverter.ObjectToSingle(arguments[0].Payload) > 0)
								{
									return arguments[1];
								}
								else
								{
									return arguments[2];
								}
							}
							else
							{
								return callResult;
							}
						}
						// min and max get a visible payload only when both arguments are visible.
						if (function == FunctionKind.Min || function == FunctionKind.Max)
						{
							TaggedValue first = arguments[0];
							TaggedValue second = arguments[1];
							if (first.IsVisible && second.IsVisible)
							{
								callResult.IsVisible = true;
								callResult.Payload = function == FunctionKind.Min ? System.Math.Min((float)first.Payload, (float)second.Payload) : System.Math.Max((float)first.Payload, (float)second.Payload);
							}
						}
						// Every other call, such as abs, tan, atan, or a min or max with an
						// invisible argument, pushes a result with no payload that carries only
						// the combined dirty flag.
						stack.Push(callResult);
					}
					break;
				}

				default:
				{
					break;
				}
			}
		}
		if (stack.Count != 1)
		{
			errorCode = 3;
			return new TaggedValue();
		}
		return (TaggedValue)stack.Pop();
	}

	/// <summary>
	/// Exact, case-sensitive match on ten names. Anything else, including "Sin" or "MAX", is
	/// Unknown and is then treated as a field name.
	/// </summary>
	private FunctionKind GetFunctionKind(string name)
	{
		switch (name)
		{
			case "abs":
			{
				return FunctionKind.Abs;
			}

			case "sqrt":
			{
				return FunctionKind.Sqrt;
			}

			case "sin":
			{
				return FunctionKind.Sin;
			}

			case "cos":
			{
				return FunctionKind.Cos;
			}

			case "tan":
			{
				return FunctionKind.Tan;
			}

			case "atan":
			{
				return FunctionKind.Atan;
			}

			case "atan2":
			{
				return FunctionKind.Atan2;
			}

			case "min":
			{
				return FunctionKind.Min;
			}

			case "max":
			{
				return FunctionKind.Max;
			}

			case "if":
			{
				return FunctionKind.If;
			}

			default:
			{
				return FunctionKind.Unknown;
			}
		}
	}

	/// <summary>
	/// Maps a FunctionKind to the matching Math routine and casts back to float. if picks
	/// arguments[1] when arguments[0] is above 0, else arguments[2]. Unknown kinds yield 0.
	/// </summary>
	private float CallFunction(FunctionKind function, System.Collections.Generic.List<float> arguments)
	{
		if (function == FunctionKind.Abs)
		{
			return (float)System.Math.Abs(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Sqrt)
		{
			return (float)System.Math.Sqrt(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Sin)
		{
			return (float)System.Math.Sin(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Cos)
		{
			return (float)System.Math.Cos(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Tan)
		{
			return (float)System.Math.Tan(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Atan)
		{
			return (float)System.Math.Atan(ValueConverter.ObjectToSingle(arguments[0]));
		}
		else if (function == FunctionKind.Atan2)
		{
			// The first argument is y and the second is x, as in Math.Atan2, so atan2(1,0) is
			// about 1.5708.
			return (float)System.Math.Atan2(ValueConverter.ObjectToSingle(arguments[0]), ValueConverter.ObjectToSingle(arguments[1]));
		}
		else if (function == FunctionKind.Min)
		{
			return (float)System.Math.Min(ValueConverter.ObjectToSingle(arguments[0]), ValueConverter.ObjectToSingle(arguments[1]));
		}
		else if (function == FunctionKind.Max)
		{
			return (float)System.Math.Max(ValueConverter.ObjectToSingle(arguments[0]), ValueConverter.ObjectToSingle(arguments[1]));
		}
		else if (function == FunctionKind.If)
		{
			if (ValueConverter.ObjectToSingle(arguments[0]) > 0)
			{
				return (float)ValueConverter.ObjectToSingle(arguments[1]);
			}
			else
			{
				return (float)ValueConverter.ObjectToSingle(arguments[2]);
			}
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// State machine that returns Number, Name, Function and one-character Op tokens with their
	/// start positions. A null or empty formula, or any character it cannot classify, yields an
	/// empty array, which Compile rejects.
	/// </summary>
	private Token[] Tokenize(string formula)
	{
		if (string.IsNullOrEmpty(formula))
		{
			return new Token[0];
		}
		string text;
		int position = 0;
		TokenizerState state;
		char current;
		int start = 0;
		text = string.Empty;
		// The trailing space gives a name or number at the very end a terminating character, so it
		// is emitted before the input runs out.
		string input = formula + " ";
		state = TokenizerState.Start;
		System.Collections.Generic.List<Token> tokens = new System.Collections.Generic.List<Token>();
		while (state != TokenizerState.Error && state != TokenizerState.Finish && position < input.Length)
		{
			current = input[position];
			switch (state)
			{
				case TokenizerState.Start:
				{
					// Start records where a token begins. For digits and name characters it only
					// switches state, without consuming, so the new state reads that first
					// character itself.
					start = position;
					if (char.IsWhiteSpace(current))
					{
						position++;
					}
					else if (char.IsDigit(current))
					{
						state = TokenizerState.NumberInt;
					}
					else if (IsNameChar(current))
					{
						state = TokenizerState.Name;
					}
					else if (current == '.')
					{
						text += input[position++];
						state = TokenizerState.NumberDot;
					}
					else if (current == '\u0000')
					{
						state = TokenizerState.Finish;
					}
					else if (ConversionHelper.ParseFormulaToken(current.ToString()) != FormulaToken.None)
					{
						position++;
						tokens.Add(new Token(TokenKind2.Op, current.ToString(), start));
					}
					else
					{
						state = TokenizerState.Error;
					}
					break;
				}

				case TokenizerState.Name:
				{
					if (IsNameChar(current) || char.IsDigit(current))
					{
						text += input[position++];
					}
					else if (current == '(')
					{
						tokens.Add(new Token(TokenKind2.Function, text, start));
						start = position;
						text = string.Empty;
						state = TokenizerState.Start;
					}
					else
					{
						tokens.Add(new Token(TokenKind2.Name, text, start));
						start = position;
						text = string.Empty;
						state = TokenizerState.Start;
					}
					break;
				}

				case TokenizerState.NumberInt:
				{
					if (char.IsDigit(current))
					{
						text += input[position++];
					}
					else if (current == '.')
					{
						text += ".";
						position++;
						state = TokenizerState.NumberDot;
					}
					else if (char.ToUpper(current) == 'E')
					{
						text += "E";
						position++;
						state = TokenizerState.ENumber;
					}
					else
					{
						tokens.Add(new Token(TokenKind2.Number, text, start));
						text = string.Empty;
						state = TokenizerState.Start;
					}
					break;
				}

				case TokenizerState.NumberDot:
				{
					if (char.IsDigit(current))
					{
						text += input[position++];
					}
					else if (char.ToUpper(current) == 'E')
					{
						text += "E";
						position++;
						state = TokenizerState.ENumber;
					}
					else
					{
						tokens.Add(new Token(TokenKind2.Number, text, start));
						text = string.Empty;
						state = TokenizerState.Start;
					}
					break;
				}

				case TokenizerState.ENumber:
				{
					// After an E, optional + or - characters and then at least one digit must
					// follow, or the whole text fails. "2.5e-3" builds "2", "2.5", "2.5E",
					// "2.5E-", "2.5E-3". An E right after a digit is always taken as an exponent,
					// so "2e " fails.
					if (current == '+' || current == '-')
					{
						text += input[position++];
					}
					else if (char.IsDigit(current))
					{
						state = TokenizerState.ENumberInt;
					}
					else
					{
						state = TokenizerState.Error;
					}
					break;
				}

				case TokenizerState.ENumberInt:
				{
					if (char.IsDigit(current))
					{
						text += input[position++];
					}
					else
					{
						tokens.Add(new Token(TokenKind2.Number, text, start));
						text = string.Empty;
						state = TokenizerState.Start;
					}
					break;
				}
			}
		}
		{
			int index;
			if (state == TokenizerState.Error)
			{
				return new Token[0];
			}
			Token[] result = new Token[tokens.Count];
			for (index = 0; index < result.Length; index++)
			{
				result[index] = tokens[index];
			}
			return result;
		}
	}

	private bool IsNameChar(char c)
	{
		if (c == '?' || c == '$' || char.IsLetter(c))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Shift-reduce parser. Values are pushed on a token stack and emit Push or Field at once. Each
	/// incoming operator first triggers repeated reductions that emit arithmetic, Neg and Call
	/// instructions in postfix order. Returns true only when the input reduces to a single value.
	/// </summary>
	private bool Compile(Token[] tokens)
	{
		if (tokens.Length == 0)
		{
			return false;
		}
		System.Collections.Generic.Stack<Token> stack = new System.Collections.Generic.Stack<Token>();
		bool reduced = false;
		// argumentCount counts arguments of the innermost open call; argumentCounts saves the
		// counts of enclosing calls while a nested call is parsed.
		int argumentCount = 1;
		System.Collections.Generic.Stack<int> argumentCounts = new System.Collections.Generic.Stack<int>();
		int index;
		for (index = 0; index <= tokens.Length; index++)
		{
			// An extra empty Op token after the last real token acts as an end marker that forces
			// the pending reductions. The final check expects it on top with FormulaToken.None.
			Token token = index < tokens.Length ? tokens[index] : new Token(TokenKind2.Op, string.Empty, 0);
			TokenKind2 kind = token.alre();
			if (kind == TokenKind2.End)
			{
				break;
			}
			// A value gets its instruction as soon as it is read; its token stays on the stack
			// only as a placeholder for the reductions.
			if (kind == TokenKind2.Number)
			{
				stack.Push(token);
				operands.Add(token.alrk());
				instructions.Add(new Instruction(OpCode.Push, operands.Count - 1));
			}
			if (kind == TokenKind2.Function || kind == TokenKind2.Name)
			{
				stack.Push(token);
				operands.Add(token.alrf());
				instructions.Add(new Instruction(OpCode.Field, operands.Count - 1));
			}
			// When the first argument of a call has just been read, with value, '(' and function
			// on top, the outer count is saved and a fresh count of 1 starts.
			if (kind == TokenKind2.Op && stack.Count >= 3)
			{
				Token[] top = StackToArray(stack);
				Token value = top[0];
				Token leftPar = top[1];
				Token function = top[2];
				if (!value.alrh() && leftPar.alrl() == FormulaToken.LeftPar && function.alrj())
				{
					argumentCounts.Push(argumentCount);
					argumentCount = 1;
				}
			}
			if (kind == TokenKind2.Op)
			{
				// Reductions repeat until none applies, and then the incoming operator is shifted.
				do
				{
					reduced = false;
					if (!reduced && stack.Count >= 5)
					{
						// On ',' or ')' with value, comma, value, '(' and function on top, the
						// last value and its comma are dropped and the count grows, leaving one
						// placeholder per call. For f(a,b), the stack becomes f ( a with
						// argumentCount 2 when ')' arrives.
						if (token.alrl() == FormulaToken.RightPar || token.alrl() == FormulaToken.Comma)
						{
							Token[] top = StackToArray(stack);
							Token value = top[0];
							Token comma = top[1];
							Token previous = top[2];
							Token leftPar = top[3];
							Token function = top[4];
							if (!value.alrh() && comma.alrl() == FormulaToken.Comma && !previous.alrh() && leftPar.alrl() == FormulaToken.LeftPar && function.alrj())
							{
								reduced = true;
								stack.Pop();
								stack.Pop();
								argumentCount++;
							}
						}
					}
					// A closed call f ( value ) collapses to its value and emits Call with the
					// collected count, then restores the enclosing count, or 1 if there is none.
					// This fires on the token after ')', because ')' itself is shifted first.
					if (!reduced && stack.Count >= 4)
					{
						Token[] top = StackToArray(stack);
						Token rightPar = top[0];
						Token value = top[1];
						Token leftPar = top[2];
						Token function = top[3];
						if (rightPar.alrl() == FormulaToken.RightPar && !value.alrh() && leftPar.alrl() == FormulaToken.LeftPar && function.alrj())
						{
							reduced = true;
							stack.Pop();
							stack.Pop();
							stack.Pop();
							stack.Pop();
							stack.Push(value);
							instructions.Add(new Instruction(OpCode.Call, argumentCount));
							argumentCount = argumentCounts.Count == 0 ? 1 : argumentCounts.Pop();
						}
					}
					// Plain grouping ( value ) collapses to the value without emitting anything.
					if (!reduced && stack.Count >= 3)
					{
						Token[] top = StackToArray(stack);
						Token rightPar = top[0];
						Token value = top[1];
						Token leftPar = top[2];
						if (rightPar.alrh() && !value.alrh() && leftPar.alrh() && rightPar.alrl() == FormulaToken.RightPar && leftPar.alrl() == FormulaToken.LeftPar)
						{
							reduced = true;
							stack.Pop();
							stack.Pop();
							stack.Pop();
							stack.Push(value);
						}
					}
					// A stacked operator is emitted when its precedence is at least that of the
					// incoming token, so equal precedences associate left. Because Div ranks above
					// Mult, a/b*c compiles to (a/b)*c. In a*b/c the arriving '/' does not reduce
					// the '*', so it compiles to a*(b/c).
					if (!reduced && stack.Count >= 3)
					{
						Token[] top = StackToArray(stack);
						Token right = top[0];
						Token op = top[1];
						Token left = top[2];
						if (!left.alrh() && !right.alrh() && op.alrh() && token.alrl() != FormulaToken.LeftPar && GetPrecedence(op.alrl()) >= GetPrecedence(token.alrl()))
						{
							reduced = true;
							stack.Pop();
							stack.Pop();
							stack.Pop();
							stack.Push(right);
							switch (op.alrl())
							{
								case FormulaToken.Add:
								{
									instructions.Add(new Instruction(OpCode.Add));
									break;
								}

								case FormulaToken.Sub:
								{
									instructions.Add(new Instruction(OpCode.Sub));
									break;
								}

								case FormulaToken.Mult:
								{
									instructions.Add(new Instruction(OpCode.Mult));
									break;
								}

								case FormulaToken.Div:
								{
									instructions.Add(new Instruction(OpCode.Div));
									break;
								}

								default:
								{
									break;
								}
							}
						}
					}
					// A '+' or '-' between another operator and a value is a sign. It is dropped,
					// and '-' emits Neg: 2*-3 gives Push 2, Push 3, Neg, Mult.
					if (!reduced && token.alrl() != FormulaToken.LeftPar)
					{
						if (stack.Count >= 3)
						{
							Token[] top = StackToArray(stack);
							Token value = top[0];
							Token sign = top[1];
							Token before = top[2];
							if (!value.alrh() && before.alrh() && sign.alrh())
							{
								if (sign.alrl() == FormulaToken.Add || sign.alrl() == FormulaToken.Sub)
								{
									reduced = true;
									stack.Pop();
									stack.Pop();
									stack.Push(value);
									if (sign.alrl() == FormulaToken.Sub)
									{
										instructions.Add(new Instruction(OpCode.Neg));
									}
								}
							}
						}
					}
					// A sign at the very start, as in -x, makes up the whole stack under the
					// incoming token and is handled the same way.
					if (!reduced && token.alrl() != FormulaToken.LeftPar)
					{
						if (stack.Count == 2)
						{
							Token[] top = StackToArray(stack);
							Token value = top[0];
							Token sign = top[1];
							if (!value.alrh() && sign.alrh())
							{
								if (sign.alrl() == FormulaToken.Add || sign.alrl() == FormulaToken.Sub)
								{
									reduced = true;
									stack.Pop();
									stack.Pop();
									stack.Push(value);
									if (sign.alrl() == FormulaToken.Sub)
									{
										instructions.Add(new Instruction(OpCode.Neg));
									}
								}
							}
						}
					}
				}
				while (reduced == true);
				stack.Push(token);
			}
		}
		compiled = false;
		// Success means exactly the sentinel on top of one remaining value. An unclosed '(' or a
		// dangling operator leaves more entries.
		if (stack.Count == 2)
		{
			Token[] rest = StackToArray(stack);
			if (rest[0].alrh() && rest[0].alrl() == FormulaToken.None && !rest[1].alrh())
			{
				compiled = true;
			}
		}
		if (!compiled)
		{
			// Instructions already emitted for a failed parse are discarded, so no partial program
			// remains.
			operands.Clear();
			instructions.Clear();
		}
		return compiled;
	}

	/// <summary>
	/// Stack&lt;T&gt;.ToArray lists items from top to bottom, so index 0 is the most recently
	/// pushed token.
	/// </summary>
	private Token[] StackToArray(System.Collections.Generic.Stack<Token> stack)
	{
		return stack.ToArray();
	}

	/// <summary>
	/// Higher binds tighter: Div 6, Mult 5, Add and Sub 3. An incoming Comma or RightPar (0), or
	/// the end sentinel at the default -1, ranks below all arithmetic and so reduces every pending
	/// operator.
	/// </summary>
	private int GetPrecedence(FormulaToken token)
	{
		switch (token)
		{
			case FormulaToken.Mult:
			{
				return 5;
			}

			case FormulaToken.Div:
			{
				return 6;
			}

			case FormulaToken.Add:
			{
				return 3;
			}

			case FormulaToken.Sub:
			{
				return 3;
			}

			case FormulaToken.Comma:
			{
				return 0;
			}

			case FormulaToken.RightPar:
			{
				return 0;
			}

			case FormulaToken.LeftPar:
			{
				return -1;
			}

			default:
			{
				return -1;
			}
		}
	}
}
