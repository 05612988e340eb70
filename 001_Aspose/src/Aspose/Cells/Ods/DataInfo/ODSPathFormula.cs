/*
 * Compiles and evaluates an enhanced-geometry path formula such as "width/2 + ?f0" to a float.
 * Evaluate drives the pipeline on its first call. Scan splits the text into number, operator,
 * reference and function tokens. Compile runs a shift-reduce parser over those tokens, appending
 * postfix codes to _Codes and their operands to _Constants, and the codes then run on an object
 * stack. Names that are not built-in functions are resolved through the parent geometry's
 * EvaluateReference. Compilation happens at most once per instance, and each failure detected here
 * sets _Error, so later calls return 0 without retrying.
 */
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSPathFormula
    {
        #region Nested Class

        /// <summary>
        /// One instruction of the compiled program. index is the _Constants slot for Load and Ref,
        /// the argument count for Function, and 0 for the arithmetic and Neg codes.
        /// </summary>
        [CXXPublicMember]
        private struct OperatorCode
        {
            internal EnumOperatorType type;
            internal int index;

            internal OperatorCode(EnumOperatorType t)
                : this(t, 0)
            { 
            }
            
            internal OperatorCode(EnumOperatorType t, int index)
            {
                this.type = t;
                this.index = index;
            }
        }

        /// <summary>
        /// A token produced by Scan. It keeps the raw text, so numbers are parsed and operators are
        /// matched only when AsNumber or AsOperator is called.
        /// </summary>
        [CXXPublicMember]
        private struct ODSPathFormulaToken
        {
            private EnumTokenType _TokenType;
            private string _Text;
            private int _Position;

            internal EnumTokenType TokenType 
            {
                get { return this._TokenType; }
            }
            
            internal string Text 
            {
                get { return this._Text; }
            }
            
            internal ODSPathFormulaToken(EnumTokenType formulaType, string text, int pos)
            {
                this._TokenType = formulaType;
                this._Text = text;
                this._Position = pos;
            }

            /// <summary>
            /// Return whether the token is number
            /// </summary>
            internal bool IsNumber
            {
                get { return _TokenType == EnumTokenType.Number; }
            }
            
            /// <summary>
            /// Return whether the token is operator
            /// </summary>
            internal bool IsOperator
            {
                get { return _TokenType == EnumTokenType.Operator; }
            }
           
            /// <summary>
            /// Return whether the token is Reference
            /// </summary>
            internal bool IsReference
            {
                get { return _TokenType == EnumTokenType.Reference; }
            }

            /// <summary>
            /// Return whether the token is function
            /// </summary>
            internal bool IsFunction
            {
                get { return _TokenType == EnumTokenType.Function; }
            }

            /// <summary>
            /// Tokens that are not numbers read as 0. Number text is parsed as a double and then
            /// narrowed to float.
            /// </summary>
            internal float AsNumber()
            {
                if (IsNumber)
                {
                    return (float)PalFormatter.ParseDouble(_Text);
                }

                return 0f;
            }

            /// <summary>
            /// Tokens that are not operators give Invalid. Operator text longer than one character,
            /// such as the empty end marker built by Compile, also gives Invalid through
            /// MatchOperator.
            /// </summary>
            internal EnumOperator AsOperator()
            {
                if (IsOperator)
                {
                    return ODSPathFormula.MatchOperator(_Text);
                }

                return EnumOperator.Invalid;
            }
        }

        #endregion

        #region Enumeration

        /// <summary>
        /// Built-in functions recognised by MatchFunction. Unknown means the name is evaluated as a
        /// reference instead.
        /// </summary>
        private enum EnumFunction
        {
            Unknown = 0,
            Abs = 1,
            Sqrt = 2,
            Sin = 3,
            Cos = 4,
            Tan = 5,
            Atan = 6,
            Atan2 = 7,
            Min = 8,
            Max = 9,
            If = 10,
        }

        private enum EnumOperator
        {
            Invalid = 0,
            Add = 1,
            Sub = 2,
            Mul = 3,
            Div = 4,
            LeftPar = 5,
            RightPar = 6,
            Comma = 7,
        }

        /// <summary>
        /// Instruction set of the compiled program. Nop does nothing, Load pushes a numeric
        /// constant, Ref pushes a reference value or a function marker, Function applies a marker
        /// to its arguments, and the other codes pop their operands from the run-time stack.
        /// </summary>
        private enum EnumOperatorType
        {
            Nop = 0,
            Load = 1,
            Ref = 2,
            Function = 3,
            Add = 4,
            Sub = 5,
            Neg = 6,
            Mul = 7,
            Div = 8,
        }

        /// <summary>
        /// States of the Scan automaton. Bad and Finish end the loop, and the number and identifier
        /// states accumulate the characters of one token.
        /// </summary>
        private enum EnumParseState
        {
            Start = 0,
            Finish = 1,
            Bad = 2,
            InNumber = 3,
            InDecimal = 4,
            InExpIndicator = 5,
            InExponent = 6,
            InString = 7,
            InIdentifier = 8,
        }

        private enum EnumTokenType
        {
            Unknown = 0,
            Number = 1,
            Operator = 2,
            Reference = 3,
            Function = 4,
        }

        #endregion

        /// <summary>
        /// Owning geometry. It supplies the value of every name that is not a built-in function.
        /// </summary>
        [CXXRawPointerMember]
        private ODSEnhancedPathGeometry _Parent;
        private string _Text;
        
        internal string Text 
        { 
            get { return _Text; } 
        }

        /// <summary>
        /// Compile sets _Valid, and _Compiled prevents a second compile. Once _Error is nonzero it
        /// stays that way: 1 means compile failure, 2 an invalid program, and 3 a stack mismatch at
        /// run time.
        /// </summary>
        private bool _Valid = false;
        private bool _Compiled = false;
        private int _Error = 0;
        /// <summary>
        /// The postfix program and its operand pool. Numbers are stored as boxed floats and names
        /// as strings, and Load and Ref codes refer to them by position.
        /// </summary>
        private List<OperatorCode> _Codes = new List<OperatorCode>();
        private List<object> _Constants = new List<object>();

        internal ODSPathFormula(ODSEnhancedPathGeometry parent, string formula)
        {
            _Parent = parent;
            _Text = formula;
        }  

        /// <summary>
        /// Maps a single character to its operator. Text of any other length, including the empty
        /// end marker, gives Invalid.
        /// </summary>
        private static EnumOperator MatchOperator(string text)
        {
            if (text.Length != 1)
            {
                return EnumOperator.Invalid;
            }

            switch (text[0])
            {
                case '+':
                    return EnumOperator.Add;
                case '-':
                    return EnumOperator.Sub;
                case '*':
                    return EnumOperator.Mul;
                case '/':
                    return EnumOperator.Div;
                case '(':
                    return EnumOperator.LeftPar;
                case ')':
                    return EnumOperator.RightPar;
                case ',':
                    return EnumOperator.Comma;
                default:
                    return EnumOperator.Invalid;
            }
        }
        
        /// <summary>
        /// Compiles lazily on the first call, then runs the program on a fresh stack. Example:
        /// "1+2*3" compiles to Load 1, Load 2, Load 3, Mul, Add, which leaves 7 as the only stack
        /// entry, and that value is returned.
        /// </summary>
        internal float Evaluate()
        {
            // Once any error has been recorded, the formula evaluates to 0 on every later call.
            if (_Error != 0)
            {
                return 0f;
            }

            if (!_Compiled)
            {
                ODSPathFormulaToken[] tokens = Scan(_Text);

                // Empty text, and tokens that do not form a complete expression, fail here and are
                // never compiled again.
                if (!Compile(tokens))
                {
                    _Error = 1;
                    return 0f;
                }

                _Compiled = true;
            }

            Stack stack = new Stack();
            int index = 0; 
            if (!_Valid)
            {
                _Error = 2;
                return 0f;
            }

            for (int i = 0; i < _Codes.Count; i++)
            {
                OperatorCode op = _Codes[i];
                index = op.index;
                switch (op.type)
                {                    
                    case EnumOperatorType.Nop:
                        break;                        
                    case EnumOperatorType.Load:
                        stack.Push(_Constants[index]);
                        break;
                    // The operand goes through its string form. If that text is not numeric, 0 is
                    // pushed instead of a negated value.
                    case EnumOperatorType.Neg:
                        float value = 0;
                        string strNum = stack.Pop().ToString();
                        if (NumberHelper.IsNumber(strNum))
                        {
                            value = -(float)PalFormatter.ParseDouble(strNum);

                        }
                        stack.Push(value);
                        break;
                    case EnumOperatorType.Add:
                        // The right operand is on top, so it is popped first. Each cast needs a
                        // boxed float in that stack slot.
                        float right = (float)stack.Pop();
                        float left = (float)stack.Pop();
                        stack.Push(left + right);
                        break;
                    case EnumOperatorType.Sub:
                        right = (float)stack.Pop();
                        left = (float)stack.Pop();
                        stack.Push(left - right);
                        break;
                    case EnumOperatorType.Mul:
                        right = (float)stack.Pop();
                        left = (float)stack.Pop();
                        stack.Push(left * right);
                        break;
                    case EnumOperatorType.Div:
                        right = (float)stack.Pop();
                        left = (float)stack.Pop();
                        // Division by zero yields 0 rather than infinity or NaN.
                        stack.Push(right == 0 ? 0f : left / right);
                        break;
                    // A name that matches a built-in function pushes its marker, which a later
                    // Function code pops. Any other name is resolved to a float by the parent
                    // geometry. This test is on the text alone, so a Reference token spelled like
                    // a function name also becomes a marker.
                    case EnumOperatorType.Ref:
                        {
                            string text = _Constants[index].ToString();
                            EnumFunction function = MatchFunction(text);
                            if (function == EnumFunction.Unknown)
                            {
                                float t = _Parent.EvaluateReference(text);
                                stack.Push(t);
                            }
                            else
                            {
                                stack.Push(function);
                            }
                        }
                        break;
                    // index is the argument count. Arguments are popped and each is inserted at
                    // the front, which restores their written order, and then the function marker
                    // beneath them is popped. For min(a,b) the stack Min, a, b gives the arguments
                    // [a, b].
                    case EnumOperatorType.Function:
                        {
                            // If the stack holds fewer entries than the expected arguments,
                            // evaluation stops with error 3.
                            if (stack.Count < index)
                            {
                                _Error = 3;
                                return 0f;
                            }

                            List<float> arguments = new List<float>();

                            while (index > 0)
                            {
                                float arg = (float)stack.Pop();
                                arguments.Insert(0, arg);
                                index--;
                            }
                            float r = EvaluateFunction((EnumFunction)stack.Pop(), arguments);
                            stack.Push(r);
                        }
                        break;
                }
            }

            // A well-formed program leaves exactly one value. Any other count is recorded as error
            // 3.
            if (stack.Count != 1)
            {
                _Error = 3;
                return 0f;
            }

            return (float)stack.Pop();
        }

        /// <summary>
        /// Case-sensitive lookup of the built-in function names. Any other text gives Unknown.
        /// </summary>
        private EnumFunction MatchFunction(string text)
        {
            switch (text)
            {
                case "abs":
                    return EnumFunction.Abs;
                case "sqrt":
                    return EnumFunction.Sqrt;
                case "sin":
                    return EnumFunction.Sin;
                case "cos":
                    return EnumFunction.Cos;
                case "tan":
                    return EnumFunction.Tan;
                case "atan":
                    return EnumFunction.Atan;
                case "atan2":
                    return EnumFunction.Atan2;
                case "min":
                    return EnumFunction.Min;
                case "max":
                    return EnumFunction.Max;
                case "if":
                    return EnumFunction.If;
                default:
                    return EnumFunction.Unknown;
            }
        }

        /// <summary>
        /// Arguments are read by position: one for abs through atan, two for atan2, min and max,
        /// and three for if. atan2 passes the first argument to Math.Atan2 as y and the second as
        /// x. if returns the second argument when the first is greater than 0 and the third
        /// otherwise, so if(0,1,2) gives 2. Unknown functions give 0.
        /// </summary>
        private float EvaluateFunction(EnumFunction function, List<float> arguments)
        {
            switch (function)
            {
                case EnumFunction.Abs:
                    return (float)Math.Abs(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Sqrt:
                    return (float)Math.Sqrt(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Sin:
                    return (float)Math.Sin(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Cos:
                    return (float)Math.Cos(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Tan:
                    return (float)Math.Tan(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Atan:
                    return (float)Math.Atan(PalConvertUtil.ToSingle(arguments[0]));
                case EnumFunction.Atan2:
                    return (float)Math.Atan2(PalConvertUtil.ToSingle(arguments[0]), PalConvertUtil.ToSingle(arguments[1]));
                case EnumFunction.Min:
                    return (float)Math.Min(PalConvertUtil.ToSingle(arguments[0]), PalConvertUtil.ToSingle(arguments[1]));
                case EnumFunction.Max:
                    return (float)Math.Max(PalConvertUtil.ToSingle(arguments[0]), PalConvertUtil.ToSingle(arguments[1]));
                case EnumFunction.If:
                    return (PalConvertUtil.ToSingle(arguments[0]) > 0 ? (float)PalConvertUtil.ToSingle(arguments[1]) : (float)PalConvertUtil.ToSingle(arguments[2]));
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Character-level state machine that turns the formula into tokens. A '\0' sentinel is
        /// appended so that a pending token is flushed before Finish. Example: "sin(x)-2" gives
        /// Function sin, '(', Reference x, ')', '-', Number 2.
        /// </summary>
        private ODSPathFormulaToken[] Scan(string formula)
        {
            // Empty text yields no tokens, which Compile rejects.
            if (string.IsNullOrEmpty(formula))
                return new ODSPathFormulaToken[0];

            int off = 0;
            int ts = 0;
            string token = string.Empty;
            string input = formula + '\0';
            EnumParseState state = EnumParseState.Start;
            List<ODSPathFormulaToken> tokens = new List<ODSPathFormulaToken>();

            // When the state becomes Bad, the loop stops and the tokens collected so far are
            // returned. A token still being built at that point is not added.
            while (state != EnumParseState.Bad && state != EnumParseState.Finish && off < input.Length)
            {
                char ch = input[off];
                switch (state)
                {
                    case EnumParseState.Start:
                        // ts marks where the next token begins. A digit or identifier character
                        // only switches state without consuming it, so the new state reads that
                        // character itself.
                        ts = off;
                        if (char.IsWhiteSpace(ch))
                        {
                            off++;
                        }
                        else if (char.IsDigit(ch))
                        {
                            state = EnumParseState.InNumber;
                        }
                        else if (this.IsIdentifier(ch))
                        {
                            state = EnumParseState.InIdentifier;
                        }
                        else if (ch == '.')
                        {
                            // A leading dot is kept and starts a fraction, so ".5" scans as the
                            // number .5.
                            token += input[off++].ToString();
                            state = EnumParseState.InDecimal;
                        }
                        else if (ch == 0)
                        {
                            state = EnumParseState.Finish;
                        }
                        else
                        {
                            // Any other character must be a one-character operator. An unmatched
                            // character makes the scan Bad.
                            EnumOperator op = MatchOperator(ch.ToString());
                            if (op != EnumOperator.Invalid)
                            {
                                off++;
                                tokens.Add(new ODSPathFormulaToken(EnumTokenType.Operator, ch.ToString(), ts));
                            }
                            else
                            {
                                state = EnumParseState.Bad;
                            }
                        }
                        break;

                    // Identifiers may continue with digits, so "?f0" is one token. If '(' follows,
                    // the name becomes a Function token, and the '(' is left for Start to emit as
                    // an operator.
                    case EnumParseState.InIdentifier:
                        if (this.IsIdentifier(ch) || char.IsDigit(ch))
                        {
                            token += input[off++].ToString();
                        }
                        else if (ch == '(')
                        {
                            tokens.Add(new ODSPathFormulaToken(EnumTokenType.Function, token, ts));
                            ts = off;
                            token = string.Empty;
                            state = EnumParseState.Start;
                        }
                        else
                        {
                            tokens.Add(new ODSPathFormulaToken(EnumTokenType.Reference, token, ts));
                            ts = off;
                            token = string.Empty;
                            state = EnumParseState.Start;
                        }
                        break;

                    // Reads digits, then an optional fraction and an exponent marker. A lowercase
                    // 'e' is stored as 'E'.
                    case EnumParseState.InNumber:
                        if (char.IsDigit(ch))
                        {
                            token += input[off++].ToString();
                        }
                        else if (ch == '.')
                        {
                            token += ".";
                            off++;
                            state = EnumParseState.InDecimal;
                        }
                        else if (char.ToUpper(ch) == 'E')
                        {
                            token += "E";
                            off++;
                            state = EnumParseState.InExpIndicator;
                        }
                        else
                        {
                            // Any other character ends the number without being consumed, so Start
                            // handles it next.
                            tokens.Add(new ODSPathFormulaToken(EnumTokenType.Number, token, ts));
                            token = string.Empty;
                            state = EnumParseState.Start;
                        }
                        break;

                    case EnumParseState.InDecimal:
                        if (char.IsDigit(ch))
                        {
                            token += input[off++].ToString();
                        }
                        else if (char.ToUpper(ch) == 'E')
                        {
                            token += "E";
                            off++;
                            state = EnumParseState.InExpIndicator;
                        }
                        else
                        {
                            tokens.Add(new ODSPathFormulaToken(EnumTokenType.Number, token, ts));
                            token = string.Empty;
                            state = EnumParseState.Start;
                        }
                        break;

                    // After the E, sign characters are taken before the first exponent digit. Any
                    // other non-digit makes the scan Bad, so "2E" or "2E+" ends scanning.
                    case EnumParseState.InExpIndicator:
                        if (ch == '+' || ch == '-')
                        {
                            token += input[off++].ToString();
                        }
                        else if (char.IsDigit(ch))
                        {
                            state = EnumParseState.InExponent;
                        }
                        else
                        {
                            state = EnumParseState.Bad;
                        }
                        break;

                    case EnumParseState.InExponent:
                        if (char.IsDigit(ch))
                        {
                            token += input[off++].ToString();
                        }
                        else
                        {
                            tokens.Add(new ODSPathFormulaToken(EnumTokenType.Number, token, ts));
                            token = string.Empty;
                            state = EnumParseState.Start;
                        }
                        break;
                }
            }

            ODSPathFormulaToken[] ret = new ODSPathFormulaToken[tokens.Count];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = tokens[i];
            }

            return ret;
        }

        /// <summary>
        /// '?' and '$' count as identifier characters alongside letters, so names such as ?f0 or $0
        /// scan as references.
        /// </summary>
        private bool IsIdentifier(char ch)
        {
            return ch == '?' || ch == '$' || char.IsLetter(ch);
        }

        /// <summary>
        /// Shift-reduce parser. Value tokens are pushed on symbols and their codes are emitted at
        /// once. Each operator first triggers repeated reductions at the top of symbols, which emit
        /// Function, arithmetic and Neg codes, and only then is shifted itself. A reduction leaves
        /// one value token in place of the reduced phrase, so symbols mirrors the run-time stack. n
        /// counts the arguments of the innermost open function, and stack saves the counts of
        /// enclosing calls.
        /// </summary>
        private bool Compile(ODSPathFormulaToken[] tokens)
        {
            // No tokens means nothing to compile, and Evaluate records error 1.
            if (tokens.Length == 0)
                return false;

            Stack<ODSPathFormulaToken> symbols = new Stack<ODSPathFormulaToken>();
            Stack<int> stack = new Stack<int>();

            int n = 1;
            for (int i = 0; i <= tokens.Length; i++)
            {
                // One extra pass uses an operator token with empty text as an end marker. It
                // matches no operator and has precedence -1, which forces every pending arithmetic
                // reduction.
                ODSPathFormulaToken symbol = i < tokens.Length ? tokens[i] : new ODSPathFormulaToken(EnumTokenType.Operator, "", 0);
                EnumTokenType tag = symbol.TokenType;
                if (tag == EnumTokenType.Unknown)
                {
                    break;
                }

                // Numbers emit Load immediately, and their parsed float is stored in _Constants.
                if (tag == EnumTokenType.Number)
                {
                    symbols.Push(symbol);
                    _Constants.Add(symbol.AsNumber());
                    _Codes.Add(new OperatorCode(EnumOperatorType.Load, _Constants.Count - 1));
                }

                // Function names emit Ref just like references. At run time, Ref pushes the
                // function marker that the later Function code consumes.
                if (tag == EnumTokenType.Function || tag == EnumTokenType.Reference)
                {
                    symbols.Push(symbol);
                    _Constants.Add(symbol.Text);
                    _Codes.Add(new OperatorCode(EnumOperatorType.Ref, _Constants.Count - 1));
                }

                // When a function's first argument has just been pushed (a value over '(' over the
                // function), the enclosing count is saved and n restarts at 1 for this call.
                if (tag == EnumTokenType.Operator && symbols.Count >= 3)
                {
                    var syntax = SyntaxStackToArray(symbols);
                    var tri1 = syntax[0];
                    var tri2 = syntax[1];
                    var tri3 = syntax[2];
                    bool isFun = !tri1.IsOperator && tri2.AsOperator() == EnumOperator.LeftPar && tri3.IsFunction;
                    if (isFun)
                    {
                        stack.Push(n);
                        n = 1;
                    }
                }

                if (tag == EnumTokenType.Operator)
                {
                    while (true)
                    {
                        bool reduced = false;

                        //step 1 - function without parameters
                        if (!reduced && symbols.Count >= 5 && (symbol.AsOperator() == EnumOperator.RightPar || symbol.AsOperator() == EnumOperator.Comma))
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];
                            var tri3 = syntax[2];
                            var tri4 = syntax[3];
                            var tri5 = syntax[4];
                            // Collapses "value , value" that sits directly over "( function" when
                            // ')' or ',' arrives. The top value and the comma are dropped from
                            // symbols and n counts one more argument. The dropped value's code has
                            // already been emitted, so its result stays on the run-time stack as
                            // an argument.
                            if (!tri1.IsOperator && tri2.AsOperator() == EnumOperator.Comma && !tri3.IsOperator && tri4.AsOperator() == EnumOperator.LeftPar && tri5.IsFunction)
                            {
                                reduced = true;

                                symbols.Pop();
                                symbols.Pop();
                                n++;
                            }
                        }
                        //step 2 - function with parameters
                        if (!reduced && symbols.Count >= 4)
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];
                            var tri3 = syntax[2];
                            var tri4 = syntax[3];
                            // The pattern ')' over value over '(' over function completes a call.
                            // The four symbols become the value token, a Function code is emitted
                            // with n arguments, and the enclosing count is restored, or set to 1
                            // at top level.
                            if (tri1.AsOperator() == EnumOperator.RightPar && !tri2.IsOperator && tri3.AsOperator() == EnumOperator.LeftPar && tri4.IsFunction)
                            {
                                reduced = true;

                                symbols.Pop();
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Push(tri2);
                                _Codes.Add(new OperatorCode(EnumOperatorType.Function, n));
                                n = stack.Count == 0 ? 1 : stack.Pop();
                            }
                        }
                        //step 3 - right part reduction
                        if (!reduced && symbols.Count >= 3)
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];
                            var tri3 = syntax[2];
                            // A parenthesised value (')' over value over '(') collapses to the
                            // value. This happens when the operator after ')' arrives, because ')'
                            // itself is shifted first.
                            if (tri1.IsOperator && !tri2.IsOperator && tri3.IsOperator && tri1.AsOperator() == EnumOperator.RightPar && tri3.AsOperator() == EnumOperator.LeftPar)
                            {
                                reduced = true;

                                symbols.Pop();
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Push(tri2);
                            }
                        }
                        //step 4 - op reduction
                        if (!reduced && symbols.Count >= 3)
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];
                            var tri3 = syntax[2];
                            // A binary reduction for value, operator, value on top, when the
                            // incoming operator does not rank higher. In 1+2*3 the '*' is shifted
                            // because + (3) ranks below * (5), and the end marker later reduces
                            // Mul and then Add. '(' never triggers this step.
                            if (!tri3.IsOperator && !tri1.IsOperator && tri2.IsOperator && symbol.AsOperator() != EnumOperator.LeftPar && OperatorPrecedence(tri2.AsOperator()) >= OperatorPrecedence(symbol.AsOperator()))
                            {
                                reduced = true;
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Push(tri1);
                                switch (tri2.AsOperator())
                                {
                                    case EnumOperator.Add:
                                        _Codes.Add(new OperatorCode(EnumOperatorType.Add));
                                        break;
                                    case EnumOperator.Sub:
                                        _Codes.Add(new OperatorCode(EnumOperatorType.Sub));
                                        break;
                                    case EnumOperator.Mul:
                                        _Codes.Add(new OperatorCode(EnumOperatorType.Mul));
                                        break;
                                    case EnumOperator.Div:
                                        _Codes.Add(new OperatorCode(EnumOperatorType.Div));
                                        break;
                                }
                            }
                        }
                        //step 5 - op and number is not reduced
                        if (!reduced && symbol.AsOperator() != EnumOperator.LeftPar && symbols.Count >= 3)
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];
                            var tri3 = syntax[2];

                            // A + or - that sits between another operator and a value is unary.
                            // '+' is dropped and '-' emits Neg, so 2*-3 compiles to Load 2, Load
                            // 3, Neg, Mul.
                            if (!tri1.IsOperator && tri3.IsOperator && tri2.IsOperator && (tri2.AsOperator() == EnumOperator.Add || tri2.AsOperator() == EnumOperator.Sub))
                            {
                                reduced = true;

                                symbols.Pop();
                                symbols.Pop();
                                symbols.Push(tri1);
                                if (tri2.AsOperator() == EnumOperator.Sub)
                                {
                                    _Codes.Add(new OperatorCode(EnumOperatorType.Neg));
                                }
                            }
                        }
                        //step 6 - one sign value is not reduced
                        if (!reduced && symbol.AsOperator() != EnumOperator.LeftPar && symbols.Count == 2)
                        {
                            var syntax = SyntaxStackToArray(symbols);
                            var tri1 = syntax[0];
                            var tri2 = syntax[1];

                            // The same unary rule applies when the sign is the bottom symbol, so
                            // -3 compiles to Load 3, Neg.
                            if (!tri1.IsOperator && tri2.IsOperator && (tri2.AsOperator() == EnumOperator.Add || tri2.AsOperator() == EnumOperator.Sub))
                            {
                                reduced = true;
                                symbols.Pop();
                                symbols.Pop();
                                symbols.Push(tri1);
                                if (tri2.AsOperator() == EnumOperator.Sub)
                                {
                                    _Codes.Add(new OperatorCode(EnumOperatorType.Neg));
                                }
                            }
                        }

                        if (!reduced)
                            break;
                    }

                    // The operator is shifted only after no further reduction applies. The end
                    // marker is shifted too, and the validity check below depends on it.
                    symbols.Push(symbol);
                }
            }

            // A complete parse leaves exactly the end marker over one value. A trailing operator,
            // as in "1+", leaves three symbols and fails.
            _Valid = false;
            if (symbols.Count == 2)
            {
                ODSPathFormulaToken[] syntax = SyntaxStackToArray(symbols);
                if (syntax[0].IsOperator && syntax[0].AsOperator() == EnumOperator.Invalid && !syntax[1].IsOperator)
                {
                    _Valid = true;
                }
            }

            // A failed compile leaves no partial program behind.
            if (!_Valid)
            {
                _Constants.Clear();
                _Codes.Clear();
            }

            return _Valid;
        }

        /// <summary>
        /// Stack&lt;T&gt;.ToArray lists items in pop order, so index 0 is the top of the stack.
        /// Every pattern above therefore reads tri1 as the most recent symbol.
        /// </summary>
        private ODSPathFormulaToken[] SyntaxStackToArray(Stack<ODSPathFormulaToken> stack)
        {
            return stack.ToArray();
        }

        /// <summary>
        /// A higher number binds tighter. Div ranks above Mul, so in 8*4/2 the division is reduced
        /// first. Comma and ')' rank 0 and reduce all pending arithmetic inside brackets. '(' ranks
        /// -1 and never causes a reduction, while the end marker also has -1 and reduces every
        /// pending arithmetic operator.
        /// </summary>
        private int OperatorPrecedence(EnumOperator op)
        {
            switch (op)
            {
                case EnumOperator.Mul:
                    return 5;
                case EnumOperator.Div:
                    return 6;
                case EnumOperator.Add:
                    return 3;
                case EnumOperator.Sub:
                    return 3;
                case EnumOperator.Comma:
                    return 0;
                case EnumOperator.RightPar:
                    return 0;
                case EnumOperator.LeftPar:
                    return -1;
                default:
                    return -1;
            }
        }
    }
}
