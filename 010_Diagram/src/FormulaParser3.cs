/*
 * Parses a formula string into a tree of FunctionArgument nodes. ParseExpression scans left to
 * right, alternating between reading an operand (a number, name, function call or opening
 * parenthesis) and reading an operator or closing parenthesis. It pushes operands and operators
 * onto two ObjectSlot stacks, and a function's arguments are split at top-level commas and parsed
 * by recursive calls. BuildExpression then folds the stacks into nodes in three passes by
 * precedence: first ^, then * and /, then + and -. Malformed input raises ArgumentException.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class FormulaParser3
{
    private FormulaParser3()
    {
    }
    public static FunctionArgument Parse(string formula)
    {
        // Null is rejected here. An empty or all-whitespace formula reaches ParseExpression and
        // returns null instead of raising an error.
        if (formula == null)
        {
            throw new ArgumentException(StringTable.GetString2(-231454139));
        }

        return ParseExpression(formula, 0);
    }

    static FunctionArgument ParseExpression(string formula, int start)
    {
        if (formula.Trim().Length == 0)
        {
            return null;
        }

        char next;
        // Operands and pending operators are kept on separate stacks. The final check requires
        // exactly one more operand than operators.
        ObjectSlot operatorOutputStack = new ObjectSlot();
        // expectingArg switches the scanner between reading an operand and reading an operator.
        // expectingOperator records that a leading sign was already taken, so the second '-' in
        // "--1" reaches the error branch.
        bool expectingArg = true;
        bool expectingOperator = false;     // The first char of the formula may be a + or -
        bool negativeBB = false;
        ObjectSlot operatorStack = new ObjectSlot();

        int index;
        for (index = 0; index < formula.Length; index++)
        {
            next = formula[index];
            // Spaces, tabs and newlines between tokens are skipped in both states.
            if (next == ' ' || next == '\t' || next == '\n')
                continue;

            if (expectingArg)
            {
                // Read an argument

                if (next == '(')
                {
                    // Nested expression using parenthesis

                    if (negativeBB)
                        throw new ArgumentException(StringTable.GetString2(-231454147));

                    operatorStack.SetValue(StringTable.GetString2(-231417474));   // The function name is not known yet, so push a left parenthesis as a marker.
                }

                else if (!expectingOperator && (next == '+' || next == '-'))
                {
                    // A leading sign is read once; a minus negates the argument.
                    expectingOperator = true;
                    if (next == '-')
                        negativeBB = true;
                    continue;
                }

                else if (next >= '0' && next <= '9' || next == '.')
                {
                    // Constant value
                    int i = index + 1;
                    double constant;
                    // Digits and dots are consumed first, then an optional exponent: e or E must
                    // be followed by a sign or a digit, and then digits. For "1.5e-3+x" the scan
                    // stops at '+', giving the token "1.5e-3".
                    while (i < formula.Length)
                    {
                        next = formula[i];
                        if (next >= '0' && next <= '9' || next == '.')
                        {
                            i++;
                            continue;
                        }
                        if (next != 'e' && next != 'E')
                            break;
                        i++;
                        if (i < formula.Length)
                        {
                            next = formula[i];
                            if (next != '+' && next != '-' && (next < '0' || next > '9'))
                            {
                                throw new ArgumentException(StringTable.GetString2(-231454188));
                            }
                            i++;
                            while (i < formula.Length)
                            {
                                next = formula[i];
                                if (next < '0' || next > '9')
                                    break;
                                i++;
                            }
                        }
                        break;
                    }

                    constant = 0;
                    string strConstant = formula.Substring(index, i - index);
                    try
                    {
                        // A token that the scan accepts but that does not parse is rethrown as an
                        // ArgumentException whose message ends with the token text.
                        constant = DataConversionHelper.ParseInvariantDouble(strConstant);
                    }
                    catch (Exception)
                    {
                        throw new ArgumentException(StringTable.GetString2(-231453986) + strConstant);
                    }
                    // A pending leading minus is folded into the constant itself, so "-2" becomes
                    // one constant node holding -2.
                    if (negativeBB)
                        constant = -constant;
                    operatorOutputStack.SetValue(new ConstantNumberNode(constant));
                    // index is set to the token's last character because the for loop increments
                    // it next.
                    index = i - 1;
                    negativeBB = false;
                    expectingArg = false;
                    expectingOperator = false;
                }

                else if (next == ',' ||
                    next == ')' ||
                    next == '^' ||
                    next == '*' ||
                    next == '/' ||
                    next == '+' ||
                    next == '-')
                    throw new ArgumentException(StringTable.GetString2(-231454397));
                else
                {
                    // Scan ahead to find spaces or first delimiter in expression
                    int j;
                    // A name runs until whitespace, a comma, a parenthesis or an operator, so
                    // "width+1" yields the name "width". A dot does not end a name.
                    for (j = index + 1; j < formula.Length; j++)
                    {
                        next = formula[j];
                        if (next == ',' ||
                            next == ' ' ||
                            next == '\t' ||
                            next == '\n' ||
                            next == '(' ||
                            next == ')' ||
                            next == '^' ||
                            next == '*' ||
                            next == '/' ||
                            next == '+' ||
                            next == '-')
                            break;
                    }

                    if (j < formula.Length)
                    {
                        // If the first delimiter after any spaces is a '(', this is a function call.
                        int k = j;
                        // next still holds the delimiter found at j. Whitespace is skipped to see
                        // whether a '(' follows, so "f (x)" is still a call.
                        while (next == ' ' || next == '\t' || next == '\n')
                        {
                            k++;
                            if (k == formula.Length)
                                break;
                            next = formula[k];
                        }
                        if (next == '(')
                        {
                            ShapeGroup function = new ShapeGroup(formula.Substring(index, j - index), negativeBB);
                            // depth counts parentheses from the call's own '('. Only commas at
                            // depth 1 separate arguments, so in "f(g(a,b),c)" the comma inside g
                            // is left to the recursive parse.
                            int depth = 1;
                            int argStart = k + 1;
                            // Find all the arguments for the function
                            // by looking for commas at depth 1.
                            while (depth != 0)
                            {
                                k++;
                                if (k >= formula.Length)
                                    throw new ArgumentException(StringTable.GetString2(-231454023));
                                next = formula[k];
                                if (next == ')')
                                    depth--;
                                else if (next == '(')
                                    depth++;
                                else if (next == ',' && depth == 1)
                                {
                                    FunctionArgument arg = ParseExpression(formula.Substring(argStart, k - argStart), argStart);
                                    if (arg == null)
                                        throw new ArgumentException(StringTable.GetString2(-231454058));
                                    function.Add(arg);
                                    argStart = k + 1;
                                }
                            }

                            // The text after the last comma, up to the closing parenthesis, is
                            // parsed here. An empty result is allowed only when no arguments were
                            // read, so "f()" is accepted and "f(a,)" is not.
                            FunctionArgument lastArg = ParseExpression(formula.Substring(argStart, k - argStart), argStart);
                            if (lastArg != null)
                                function.Add(lastArg);
                            else if (function.ShapeCount() > 0)
                                throw new ArgumentException(StringTable.GetString2(-231454344));

                            operatorOutputStack.SetValue(function);

                            // index now points at the call's closing ')', so scanning resumes
                            // after it.
                            index = k;
                        }
                        else
                        {
                            // It's a simple value
                            operatorOutputStack.SetValue(new NegatableValue(formula.Substring(index, j - index), negativeBB));
                            // k points at the first character after the spaces, so the loop
                            // resumes there. The spaces before it were already passed over by the
                            // whitespace loop above.
                            index = k - 1;
                        }

                    }
                    else
                    {
                        // It's a simple value
                        operatorOutputStack.SetValue(new NegatableValue(formula.Substring(index, j - index), negativeBB));
                        // The name runs to the end of the text.
                        index = j - 1;
                    }

                    // After a name or call, the pending sign is cleared and the scanner expects an
                    // operator.
                    negativeBB = false;
                    expectingArg = false;
                    expectingOperator = false;
                }
            }

            else
            { // not processing an argument

                if (next == ')')
                {
                    // Collect the operators and operands back to the
                    // matching marker and build them into one expression.

                    ObjectSlot resultStack = new ObjectSlot();
                    ObjectSlot secondaryResultStack = new ObjectSlot();

                    while (true)
                    {
                        // Pairs are popped until the marker is found. Running out of operators
                        // first means a ')' with no matching '(', as in "a)".
                        if (operatorStack.IsEmpty())
                            throw new ArgumentException(StringTable.GetString2(-231454432));
                        object val = operatorStack.GetRawValue();
                        if (!(val.Equals(StringTable.GetString2(-231417474))))
                        {
                            resultStack.AddLast(operatorOutputStack.GetRawValue());
                            secondaryResultStack.AddLast(val);
                        }
                        else
                            break;
                    }
                    // One operand more than the operators is taken, and the built subtree goes
                    // back as a single operand, so in "(a+b)*c" the parenthesized part acts as one
                    // value.
                    resultStack.AddLast(operatorOutputStack.GetRawValue());
                    operatorOutputStack.SetValue(BuildExpression(resultStack, secondaryResultStack));
                }
                else if (next == '^' ||
                    next == '*' ||
                    next == '/' ||
                    next == '+' ||
                    next == '-')
                {
                    expectingArg = true;
                    // The operator is stored as a one-character string and compared as a string in
                    // BuildExpression.
                    operatorStack.SetValue(next.ToString());
                }
                else
                    throw new ArgumentException(StringTable.GetString2(-231454453));
            }
        }

        // Unclosed parentheses or a trailing operator leave the counts unbalanced. "(a" leaves one
        // operand and one marker, "a+" one operand and one operator, and both fail here.
        if (operatorOutputStack.GetCount() != operatorStack.GetCount() + 1)
            throw new ArgumentException(StringTable.GetString2(-231454217));

        return BuildExpression(operatorOutputStack, operatorStack);
    }


    /// <summary> Builds an expression tree from the lists of operands and operators.
    /// </summary>
    private static FunctionArgument BuildExpression(ObjectSlot operands, ObjectSlot operators)
    {
        // The first pass builds ^ nodes from the input stacks and moves every other operator, with
        // one operand, onto the product stacks. The second pass does the same for * and /, moving
        // + and - back. Each step pops one operator and two operands and pushes back one node or
        // operand, so every pass shrinks the work by one operator until one operand is left.
        ObjectSlot productOperands = new ObjectSlot();
        ObjectSlot productOperators = new ObjectSlot();

        // Process ^
        while (!operators.IsEmpty())
        {
            object op = operators.RemoveLast();
            object first = operands.RemoveLast();
            object second = operands.RemoveLast();
            if (op.Equals(StringTable.GetString2(-231454252)))
            {
                operands.AddLast(new PowerFunction((FunctionArgument)first, (FunctionArgument)second));
            }
            else
            {
                operands.AddLast(second);
                productOperators.SetValue(op);
                productOperands.SetValue(first);
            }
        }

        // Last value not popped in above loop
        productOperands.SetValue(operands.GetRawValue());

        // Process * and /
        while (!productOperators.IsEmpty())
        {
            object op = productOperators.RemoveLast();
            object arg1 = productOperands.RemoveLast();
            object arg2 = productOperands.RemoveLast();

            if (op.Equals(StringTable.GetString2(-231418283)))
            {
                productOperands.AddLast(new ProductFormula((FunctionArgument)arg1, (FunctionArgument)arg2));
            }
            else if (op.Equals(StringTable.GetString2(-231419428)))
            {
                productOperands.AddLast(new RatioFunction((FunctionArgument)arg1, (FunctionArgument)arg2));
            }
            else
            {
                productOperands.AddLast(arg2);
                operators.SetValue(op);
                operands.SetValue(arg1);
            }
        }

        operands.SetValue(productOperands.GetRawValue());

        // Process + and -
        while (!operators.IsEmpty())
        {
            object op = operators.RemoveLast();
            object arg1 = operands.RemoveLast();
            object arg2 = operands.RemoveLast();

            if (op.Equals(StringTable.GetString2(-231419861)))
            {
                operands.AddLast(new CombinedFormula((FunctionArgument)arg1, (FunctionArgument)arg2));
            }
            else if (op.Equals(StringTable.GetString2(-231454292)))
            {
                operands.AddLast(new DifferenceMetric((FunctionArgument)arg1, (FunctionArgument)arg2));
            }
            else
            {
                // Only + or - may reach this pass; any other operator is rejected.
                throw new ArgumentException(StringTable.GetString2(-231454300));
            }
        }

        return (FunctionArgument)operands.GetRawValue();
    }

}
