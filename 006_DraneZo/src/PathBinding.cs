/*
 * Lets script build and draw into a Path2D. CreateFromArguments makes the object from zero or one
 * argument, and RegisterMethods attaches ten named actions that each read the argument array,
 * convert entries to double, or to bool for optional flags, and call one Path2D method. Arc and
 * Ellipse pick an overload by argument count and throw NotImplementedException for any other
 * count.
 */
using System;

internal sealed class PathBinding : ElementBinding<Path2D> {
    public PathBinding(BindingContext context) : base(context){
    }

    public override string TagName {
        get {
            return StringTable.zlf(-880874857);
        }
    }
    /// <summary>
    /// Every entry is a method added through cxug with the argument array; none has a getter.
    /// </summary>
    protected override void RegisterMethods(AttributeRegistry<Path2D>.Builder builder) {
        builder.cxug(StringTable.zlf(-880874654), new Action<Path2D, ScriptValue2[]>(AddPath));
        // Takes no values from args; any arguments passed are ignored before airv runs.
        builder.cxug(StringTable.zlf(-880882187), new Action<Path2D, ScriptValue2[]>((path, args) => path.airv()));
        builder.cxug(StringTable.zlf(-880882235), new Action<Path2D, ScriptValue2[]>(MoveTo));
        builder.cxug(StringTable.zlf(-880882224), new Action<Path2D, ScriptValue2[]>(LineTo));
        builder.cxug(StringTable.zlf(-880882257), new Action<Path2D, ScriptValue2[]>((path, args) =>
        {
            // Four doubles go to cgbx in argument order; fewer than four arguments throw
            // IndexOutOfRangeException and any extras are ignored.
            var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
            var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
            var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
            var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));

            path.cgbx(arg0, arg1, arg2, arg3);
        }));
        builder.cxug(StringTable.zlf(-880882252), new Action<Path2D, ScriptValue2[]>(BezierCurveTo));
        builder.cxug(StringTable.zlf(-880882280), new Action<Path2D, ScriptValue2[]>(ArcTo));
        builder.cxug(StringTable.zlf(-880882284), new Action<Path2D, ScriptValue2[]>(QuadraticCurveTo));
        builder.cxug(StringTable.zlf(-881181847), new Action<Path2D, ScriptValue2[]>(Arc));
        builder.cxug(StringTable.zlf(-880882079), new Action<Path2D, ScriptValue2[]>(Ellipse));
    }

    protected override ScriptValue2 CreateFromArguments(ScriptValue2[] arguments) {
        Path2D path = null;
        // With no arguments an empty Path2D is made; with one or more, only the first argument is
        // looked at.
        var count = arguments.Length;
        // A Path2D argument goes to the constructor taking a Path2D and a string to the one taking
        // a string; any other type, numbers included, leaves path null.
        if (count == 0) { path = new Path2D(); } else { if (arguments[0].zoz() is Path2D) { path = new Path2D((Path2D)arguments[0].zoz()); } if (arguments[0].zoz() is string) { path = new Path2D((string)arguments[0].zoz()); } }
        var result = path;
        // A null path, from a first argument of another type, is returned as null rather than
        // throwing.
        return result == null ? null : ValueConverter.dygb(result, ckio()).dyfz();
    }

    private void AddPath(Path2D path, ScriptValue2[] args) {
        // Plain casts: the second argument must be a MatrixElement or null, anything else throws
        // InvalidCastException, and a call with one argument throws IndexOutOfRangeException.
        var other = (Path2D)args[0].zoz();
        var matrix = (MatrixElement)args[1].zoz();
        path.elar(other, matrix);
    }

    private void MoveTo(Path2D path, ScriptValue2[] args) {
        // Convert.ChangeType accepts numbers, bools and numeric text, so true becomes 1.0 and
        // "2.5" is parsed with the current culture; null throws InvalidCastException.
        var x = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
        var y = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
        path.agzw(x, y);
    }
    private void LineTo(Path2D path, ScriptValue2[] args) {
        var x = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
        var y = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
        path.agzx(x, y);
    }

    private void BezierCurveTo(Path2D path, ScriptValue2[] args) {
        // Six doubles go to cgbu in order; LineTo, ArcTo and QuadraticCurveTo follow the same
        // convert-then-call pattern with two, five and four values.
        var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
        var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
        var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
        var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
        var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
        var arg5 = (double)global::System.Convert.ChangeType(args[5].zoz(), typeof(double));
        path.cgbu(arg0, arg1, arg2, arg3, arg4, arg5);
    }

    private void ArcTo(Path2D path, ScriptValue2[] args) {
        var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
        var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
        var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
        var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
        var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
        // ArcTo takes exactly five leading values with no optional flag, unlike Arc.
        path.cgbt(arg0, arg1, arg2, arg3, arg4);
    }
    private void QuadraticCurveTo(Path2D path, ScriptValue2[] args) {
        var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
        var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
        var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
        var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
        path.cgby(arg0, arg1, arg2, arg3);
    }

    private void Arc(Path2D path, ScriptValue2[] args) {
        // The argument count alone picks the overload: 5 calls aicl with five doubles, 6 adds a
        // bool flag from the sixth argument.
        var count = args.Length;

        switch (count) {
            case 5: {
                    var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
                    var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
                    var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
                    var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
                    var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
                    path.aicl(arg0, arg1, arg2, arg3, arg4);
                }
                break;
            case 6: {
                    var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
                    var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
                    var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
                    var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
                    var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
                    // The flag goes through Convert.ChangeType to bool, so 0 gives false, any
                    // nonzero number true, and text other than true or false throws
                    // FormatException.
                    var flag = (bool)global::System.Convert.ChangeType(args[5].zoz(), typeof(bool));
                    path.aicl(arg0, arg1, arg2, arg3, arg4, flag);
                }
                break;
            default:
                // Any other count, such as 4 or 7, throws; the count is passed to string.Format
                // with the StringTable message.
                throw new NotImplementedException(string.Format(StringTable.zlf(-880883660), args.Length));
        }
    }
    private void Ellipse(Path2D path, ScriptValue2[] args) {
        // Works like Arc with seven values for aicm, or eight when the last is a bool flag.
        var count = args.Length;

        switch (count) {
            case 7: {
                var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
                var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
                var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
                var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
                var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
                var arg5 = (double)global::System.Convert.ChangeType(args[5].zoz(), typeof(double));
                var arg6 = (double)global::System.Convert.ChangeType(args[6].zoz(), typeof(double));
                
                path.aicm(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
            }
            break;
            case 8: {
                var arg0 = (double)global::System.Convert.ChangeType(args[0].zoz(), typeof(double));
                var arg1 = (double)global::System.Convert.ChangeType(args[1].zoz(), typeof(double));
                var arg2 = (double)global::System.Convert.ChangeType(args[2].zoz(), typeof(double));
                var arg3 = (double)global::System.Convert.ChangeType(args[3].zoz(), typeof(double));
                var arg4 = (double)global::System.Convert.ChangeType(args[4].zoz(), typeof(double));
                var arg5 = (double)global::System.Convert.ChangeType(args[5].zoz(), typeof(double));
                var arg6 = (double)global::System.Convert.ChangeType(args[6].zoz(), typeof(double));
                // The eighth argument is the only one not converted to double.
                var flag = (bool)global::System.Convert.ChangeType(args[7].zoz(), typeof(bool));
                path.aicm(arg0, arg1, arg2, arg3, arg4, arg5, arg6, flag);
            }
            break;
            default:
                // Counts other than 7 or 8 throw, with the count formatted into a separate
                // StringTable message.
                throw new NotImplementedException(string.Format(StringTable.zlf(-880883460), args.Length));
        }
    }
}
