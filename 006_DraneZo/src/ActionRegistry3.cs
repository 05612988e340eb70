/// <summary>
/// Holds a per-thread table of action instances and turns named operators into color updates on the
/// stack. GetKobs hands out that table, while Execute always throws. TryDispatch matches a name
/// against three pairs of looked-up strings and routes it to the one-, three- or four-component
/// color builders. TryApplyColor instead evaluates its components through the transform and
/// function objects held by the stack's __n9ceaa4ac80af10b144b7e2f3 object. Every builder reads its
/// operands from the stack and passes the resulting color to __ncc18673039bb836c38db1e04 on that
/// same object.
/// </summary>
[System.Serializable]
internal class ActionRegistry3 : ActionBase2 { 
    /// <summary>
    /// ThreadLocal runs this factory on each thread's first read of Value, so every thread gets its
    /// own array and its own instances. Later reads on the same thread return that same array.
    /// </summary>
    private static System.Threading.ThreadLocal<ActionBase2[]> actions = new System.Threading.ThreadLocal<ActionBase2[]>(() => {
        return new ActionBase2[] {
            new NullSurrogate(), new StepAction(), new dzb(), new ffc(), new FlagSetterOperation(), new ClosePathCommand(), new yaq(), new tpg(), new lzu(), new ValuePushOperator(), new PassthroughSerializer(), new vog(), new FillRuleOperator(), new SupportedTypeFilter(), new IntegerAssignRule(), new SingleOperandOperator(), new imc(), new CustomTypeMapper(), new kzp(), new xxe(), new jwe(), new ClaimCheckHandler(), new vsj(), new FormatBlockHandler(), new FloatArrayHandler(), new rec(), new PushFloatArrayOperation(), new xtb(), new pfk(), new sxz(), new FloatArrayOperator(), new CallbackSerializer(), new AlphaBlend()
        };
    });

    /// <summary>
    /// Returns the current thread's array itself, not a copy, so a caller that writes into it
    /// changes what later calls on that thread see.
    /// </summary>
    public override ActionBase2[] GetKobs() {
        return actions.Value;
    }

    /// <summary>
    /// Always throws. The message is a looked-up string followed by the runtime type name.
    /// </summary>
    public override bool Execute(EvalStack stack) {
        throw new System.Exception(StringTable5.Lookup(-845034711) + (GetType()?.ToString()));
    }

    /// <summary>
    /// Each branch accepts either of two looked-up spellings. A match runs the builder and returns
    /// true; no match returns false without touching the stack. A null name throws from
    /// name.Equals.
    /// </summary>
    protected internal bool TryDispatch(string name, EvalStack stack) {
        if (name.Equals(StringTable5.Lookup(-844685079)) || name.Equals(StringTable5.Lookup(-845028658))) {
            ApplyNamedColor(stack);
            return true;
        }
        else {
            if (name.Equals(StringTable5.Lookup(-844685064)) || name.Equals(StringTable5.Lookup(-845087109))) {
                ApplyNamedTransform(stack);
                return true;
            }
            else {
                if (name.Equals(StringTable5.Lookup(-844685094)) || name.Equals(StringTable5.Lookup(-845087231))) {
                    ApplyNamedMatrix(stack);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads one operand, converts it with __n45e1e132ab7d4f0057d922af, and stores the gray color
    /// built from it.
    /// </summary>
    protected internal void ApplyNamedColor(EvalStack stack) {
        ActionTypeBase gray = stack.PeekAsStringValue();
        stack.__n9ceaa4ac80af10b144b7e2f3().__ncc18673039bb836c38db1e04(ColorConvert.FromGray(gray.__n45e1e132ab7d4f0057d922af()));
    }

    protected internal void ApplyNamedTransform(EvalStack stack) {
        try {
            // Operands are read into third, second, first in that order, so the value read first
            // becomes the last argument to FromRgbFloats.
            ActionTypeBase third = stack.PeekAsStringValue();
            ActionTypeBase second = stack.PeekAsStringValue();
            ActionTypeBase first = stack.PeekAsStringValue();
            stack.__n9ceaa4ac80af10b144b7e2f3().__ncc18673039bb836c38db1e04(ColorConvert.FromRgbFloats(first.__n45e1e132ab7d4f0057d922af(), second.__n45e1e132ab7d4f0057d922af(), third.__n45e1e132ab7d4f0057d922af()));
        }
        catch (System.NullReferenceException) {
            throw;
        }
    }

    protected internal void ApplyNamedMatrix(EvalStack stack) {
        // Same reverse reading as the three-component case: of the four operands read, the first
        // one read supplies the fourth FromCmyk argument.
        ActionTypeBase fourth = stack.PeekAsStringValue();
        ActionTypeBase third = stack.PeekAsStringValue();
        ActionTypeBase second = stack.PeekAsStringValue();
        ActionTypeBase first = stack.PeekAsStringValue();
        stack.__n9ceaa4ac80af10b144b7e2f3().__ncc18673039bb836c38db1e04(ColorConvert.FromCmyk(first.__n45e1e132ab7d4f0057d922af(), second.__n45e1e132ab7d4f0057d922af(), third.__n45e1e132ab7d4f0057d922af(), fourth.__n45e1e132ab7d4f0057d922af()));
    }

    protected internal bool TryApplyColor(string name, EvalStack stack) {
        // The transform is checked before any operand is read, so a missing one throws before the
        // stack is read.
        ColorTransform transform = stack.__n9ceaa4ac80af10b144b7e2f3().dgzs();
        if (transform == null) {
            throw new System.Exception(StringTable5.Lookup(-845028653));
        }
        if (name.Equals(StringTable5.Lookup(-845028726))) {
            ActionTypeBase component = stack.PeekAsStringValue();
            // dgzr() must return a ColorTransformFunction here. Any other type throws
            // InvalidCastException, and by then the operand has already been read.
            System.Drawing.Color color = ((ColorTransformFunction)stack.__n9ceaa4ac80af10b144b7e2f3().dgzr()).Evaluate(new double[] {
                component.__n0dc4cb5e5173402f811c0611()
            }, transform, stack);
            stack.__n9ceaa4ac80af10b144b7e2f3().__ncc18673039bb836c38db1e04(color);
            return true;
        }
        else {
            if (name.Equals(StringTable5.Lookup(-845028710))) {
                ActionTypeBase third = stack.PeekAsStringValue();
                ActionTypeBase second = stack.PeekAsStringValue();
                ActionTypeBase first = stack.PeekAsStringValue();
                // The three components are passed in first, second, third order, reversing the
                // order they were read. This time dgzr() must be a CalibratedRgbConverter.
                System.Drawing.Color color = ((CalibratedRgbConverter)stack.__n9ceaa4ac80af10b144b7e2f3().dgzr()).Evaluate(new double[] {
                    first.__n0dc4cb5e5173402f811c0611(), second.__n0dc4cb5e5173402f811c0611(), third.__n0dc4cb5e5173402f811c0611()
                }, transform, stack);
                stack.__n9ceaa4ac80af10b144b7e2f3().__ncc18673039bb836c38db1e04(color);
                return true;
            }
        }
        // Never returns false: a name matching neither branch throws, unlike TryDispatch.
        throw new System.Exception(StringTable5.Lookup(-845028696));
    }
}
