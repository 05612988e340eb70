/// <summary>
/// Exposes the path-segment factory methods of SvgMatrix to script. RegisterMethods binds each
/// script-visible name to a handler. The handler converts its positional arguments with
/// System.Convert.ChangeType, calls the matching Create method on the target, and wraps the
/// returned DomNode through NodeFactory with this binding's context. Some handlers are inline
/// lambdas and others are private methods. All of them follow the same convert, create and wrap
/// sequence, and they return null when the factory gives no node. Only methods are registered here,
/// together with a name and a description.
/// </summary>
internal sealed class MatrixBinding : BindingBase<SvgMatrix> {
    public MatrixBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666235385);
    }
    /// <summary>
    /// Besides the name, this binding supplies a description string from the table.
    /// </summary>
    public override string GetBindingDescription() {
        return StringTable.Get(1666241002);
    }
    protected override void RegisterMethods(BindingRegistry<SvgMatrix>.Registrar registrar) {
        // The close-path handler reads no arguments, so it accepts any args array, including an
        // empty one.
        registrar.AddMethod(StringTable.Get(1666235284), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            DomNode segment = target.CreateClosePath();
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        registrar.AddMethod(StringTable.Get(1666235316), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            // Arguments are positional: args[0] is x and args[1] is y. A shorter array throws
            // IndexOutOfRangeException. A value that cannot convert to float throws from
            // Convert.ChangeType; for example, a non-numeric string raises FormatException.
            // Strings are parsed with the current culture.
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
            // A null from the factory becomes a null result. Otherwise the node is wrapped with
            // the same context that every other handler in this binding uses.
            DomNode segment = target.CreateMoveToAbs(x, y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        // Named handlers and lambdas are interchangeable here, because the registrar only sees a
        // Func that takes the target and the argument array.
        registrar.AddMethod(StringTable.Get(1666235220), new System.Func<SvgMatrix, ResultValue[], ResultValue>(MoveToRel));
        registrar.AddMethod(StringTable.Get(1666235252), new System.Func<SvgMatrix, ResultValue[], ResultValue>(LineToAbs));
        // Only the first two arguments are read. Extra ones are ignored, as in every handler here.
        registrar.AddMethod(StringTable.Get(1666235156), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
            DomNode segment = target.CreateLineToRel(x, y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        // The curve handlers need more arguments: six for the cubic forms and four for the
        // quadratic forms, as their private methods read them.
        registrar.AddMethod(StringTable.Get(1666235188), new System.Func<SvgMatrix, ResultValue[], ResultValue>(CubicCurveToAbs));
        registrar.AddMethod(StringTable.Get(1666234590), new System.Func<SvgMatrix, ResultValue[], ResultValue>(CubicCurveToRel));
        registrar.AddMethod(StringTable.Get(1666234616), new System.Func<SvgMatrix, ResultValue[], ResultValue>(QuadraticCurveToAbs));
        registrar.AddMethod(StringTable.Get(1666234542), new System.Func<SvgMatrix, ResultValue[], ResultValue>(QuadraticCurveToRel));
        // The arc handlers take seven arguments, and the last two are converted to bool instead of
        // float.
        registrar.AddMethod(StringTable.Get(1666234452), new System.Func<SvgMatrix, ResultValue[], ResultValue>(ArcAbs));
        registrar.AddMethod(StringTable.Get(1666234487), new System.Func<SvgMatrix, ResultValue[], ResultValue>(ArcRel));
        registrar.AddMethod(StringTable.Get(1666234378), new System.Func<SvgMatrix, ResultValue[], ResultValue>(HorizontalLineToAbs));
        // The single-coordinate handlers read only args[0]: it is x for the horizontal forms and y
        // for the vertical forms.
        registrar.AddMethod(StringTable.Get(1666234416), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            DomNode segment = target.CreateHorizontalLineToRel(x);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        registrar.AddMethod(StringTable.Get(1666234854), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float y = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            DomNode segment = target.CreateVerticalLineToAbs(y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        registrar.AddMethod(StringTable.Get(1666234766), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float y = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            DomNode segment = target.CreateVerticalLineToRel(y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        // The absolute smooth-cubic form takes four arguments and passes them to the factory in
        // the order x, y, x2, y2.
        registrar.AddMethod(StringTable.Get(1666234806), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
            float x2 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
            float y2 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
            DomNode segment = target.CreateSmoothCubicCurveToAbs(x, y, x2, y2);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        registrar.AddMethod(StringTable.Get(1666234714), new System.Func<SvgMatrix, ResultValue[], ResultValue>(SmoothCubicCurveToRel));
        // The smooth quadratic forms take only an end point, so they read two arguments.
        registrar.AddMethod(StringTable.Get(1666234638), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
            DomNode segment = target.CreateSmoothQuadraticCurveToAbs(x, y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
        registrar.AddMethod(StringTable.Get(1666234686), new System.Func<SvgMatrix, ResultValue[], ResultValue>((SvgMatrix target, ResultValue[] args) => {
            float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
            float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
            DomNode segment = target.CreateSmoothQuadraticCurveToRel(x, y);
            if (segment == null) {
                return null;
            }
            return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
        } ));
    }
    private ResultValue MoveToRel(SvgMatrix target, ResultValue[] args) {
        // Convert.ChangeType returns a boxed object, and the explicit float cast unboxes it; for
        // example, an int 3 is converted to 3f before the cast.
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        // Same sequence as the inline handlers: convert args[0] and args[1] to float, call
        // CreateMoveToRel, then wrap the node or return null.
        DomNode segment = target.CreateMoveToRel(x, y);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    private ResultValue LineToAbs(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        DomNode segment = target.CreateLineToAbs(x, y);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Six floats are read by position and passed unchanged to the factory as x, y, x1, y1, x2, y2,
    /// so a caller must supply them in exactly that order. For example, args 10, 20, 1, 2, 3, 4
    /// give x=10, y=20, x1=1, y1=2, x2=3 and y2=4.
    /// </summary>
    private ResultValue CubicCurveToAbs(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float x1 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float y1 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        float x2 = (float)System.Convert.ChangeType(args[4].Unwrap(), typeof(float));
        float y2 = (float)System.Convert.ChangeType(args[5].Unwrap(), typeof(float));
        DomNode segment = target.CreateCubicCurveToAbs(x, y, x1, y1, x2, y2);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Uses the same argument layout as CubicCurveToAbs; only the factory call differs.
    /// </summary>
    private ResultValue CubicCurveToRel(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float x1 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float y1 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        float x2 = (float)System.Convert.ChangeType(args[4].Unwrap(), typeof(float));
        float y2 = (float)System.Convert.ChangeType(args[5].Unwrap(), typeof(float));
        DomNode segment = target.CreateCubicCurveToRel(x, y, x1, y1, x2, y2);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Reads four floats in the order x, y, x1, y1. An array of length three throws
    /// IndexOutOfRangeException at args[3].
    /// </summary>
    private ResultValue QuadraticCurveToAbs(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float x1 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float y1 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        DomNode segment = target.CreateQuadraticCurveToAbs(x, y, x1, y1);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Uses the same four-argument layout as QuadraticCurveToAbs and sends it to the relative
    /// factory.
    /// </summary>
    private ResultValue QuadraticCurveToRel(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float x1 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float y1 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        DomNode segment = target.CreateQuadraticCurveToRel(x, y, x1, y1);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Takes seven arguments: five floats followed by the two flags.
    /// </summary>
    private ResultValue ArcAbs(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float radiusX = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float radiusY = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        float angle = (float)System.Convert.ChangeType(args[4].Unwrap(), typeof(float));
        // Convert.ChangeType to bool treats a nonzero number as true and zero as false, so 1 gives
        // true and 0 gives false. A string must parse as a Boolean, such as "true" or "False", or
        // FormatException is thrown.
        bool largeArc = (bool)System.Convert.ChangeType(args[5].Unwrap(), typeof(bool));
        bool sweep = (bool)System.Convert.ChangeType(args[6].Unwrap(), typeof(bool));
        DomNode segment = target.CreateArcAbs(x, y, radiusX, radiusY, angle, largeArc, sweep);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Mirrors ArcAbs, with the same seven-argument layout and flag conversion, but calls the
    /// relative factory.
    /// </summary>
    private ResultValue ArcRel(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float radiusX = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float radiusY = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        float angle = (float)System.Convert.ChangeType(args[4].Unwrap(), typeof(float));
        bool largeArc = (bool)System.Convert.ChangeType(args[5].Unwrap(), typeof(bool));
        bool sweep = (bool)System.Convert.ChangeType(args[6].Unwrap(), typeof(bool));
        DomNode segment = target.CreateArcRel(x, y, radiusX, radiusY, angle, largeArc, sweep);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Reads only args[0] as x; any further arguments are ignored.
    /// </summary>
    private ResultValue HorizontalLineToAbs(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        DomNode segment = target.CreateHorizontalLineToAbs(x);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Reads four floats in the order x, y, x2, y2, matching the inline handler for the absolute
    /// smooth cubic.
    /// </summary>
    private ResultValue SmoothCubicCurveToRel(SvgMatrix target, ResultValue[] args) {
        float x = (float)System.Convert.ChangeType(args[0].Unwrap(), typeof(float));
        float y = (float)System.Convert.ChangeType(args[1].Unwrap(), typeof(float));
        float x2 = (float)System.Convert.ChangeType(args[2].Unwrap(), typeof(float));
        float y2 = (float)System.Convert.ChangeType(args[3].Unwrap(), typeof(float));
        DomNode segment = target.CreateSmoothCubicCurveToRel(x, y, x2, y2);
        if (segment == null) {
            return null;
        }
        return NodeFactory.Wrap(segment, GetContext()).ToResultValue();
    }
}
