/*
 * Exposes path-building commands on a PathGeometry to scripts and creates new paths from script
 * arguments. Each registered method receives the target path and the raw argument array. It
 * converts the arguments it needs to double (or to bool for the optional flag) and forwards them
 * to the matching PathGeometry call in the same order. Arguments are read by fixed index, so too
 * few raise an index error and extra ones are ignored. Arc and Ellipse are the exceptions: they
 * choose an overload by argument count.
 */
using System;

internal sealed class PathFunctionTable : StylePropertyGroupBase<PathGeometry>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990676662); }
    }

    protected override void RegisterProperties(PropertyCollectionBase<PathGeometry>.PropertyRegistrar registrar)
    {
        registrar.RegisterMethod(ResourceStrings.GetString(990676667), new PropertySetter<PathGeometry, CssValue[]>(AddPath));
        registrar.RegisterMethod(ResourceStrings.GetString(990685972), new PropertySetter<PathGeometry, CssValue[]>(ClosePath));
        registrar.RegisterMethod(ResourceStrings.GetString(990685956), new PropertySetter<PathGeometry, CssValue[]>(MoveTo));
        registrar.RegisterMethod(ResourceStrings.GetString(990685961), new PropertySetter<PathGeometry, CssValue[]>(LineTo));
        registrar.RegisterMethod(ResourceStrings.GetString(990686078), new PropertySetter<PathGeometry, CssValue[]>(QuadraticCurveTo));
        registrar.RegisterMethod(ResourceStrings.GetString(990686037), new PropertySetter<PathGeometry, CssValue[]>(BezierCurveTo));
        registrar.RegisterMethod(ResourceStrings.GetString(990686017), new PropertySetter<PathGeometry, CssValue[]>(ArcTo));
        registrar.RegisterMethod(ResourceStrings.GetString(990686133), new PropertySetter<PathGeometry, CssValue[]>(Rect));
        registrar.RegisterMethod(ResourceStrings.GetString(990402631), new PropertySetter<PathGeometry, CssValue[]>(Arc));
        registrar.RegisterMethod(ResourceStrings.GetString(990686136), new PropertySetter<PathGeometry, CssValue[]>(Ellipse));
    }

    /// <summary>
    /// Builds the initial value. No arguments give an empty path, a PathGeometry argument is passed
    /// to the PathGeometry constructor, and a string argument goes to the string constructor. Any
    /// other first argument leaves path null, and the method then returns null instead of a wrapped
    /// path.
    /// </summary>
    protected override CssValue CreateFromArguments(CssValue[] args)
    {
        PathGeometry path = null;
        if (args.Length == 0)
        {
            path = new PathGeometry();
        }
        else
        {
            if (args[0].GetValue() is PathGeometry)
            {
                path = new PathGeometry((PathGeometry)args[0].GetValue());
            }
            if (args[0].GetValue() is string)
            {
                path = new PathGeometry((string)args[0].GetValue());
            }
        }
        // The path is held as a FormInfo so it can go through CollectionWrapperFactory.Create like
        // the FormInfo values in the other groups.
        FormInfo info = path;
        if (info == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(info, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Takes a second path and a Location by direct cast, so arguments of another type throw
    /// InvalidCastException.
    /// </summary>
    private void AddPath(PathGeometry path, CssValue[] args)
    {
        PathGeometry other = (PathGeometry)args[0].GetValue();
        Location location = (Location)args[1].GetValue();
        path.AddPath(other, location);
    }

    /// <summary>
    /// Any arguments are ignored.
    /// </summary>
    private void ClosePath(PathGeometry path, CssValue[] args)
    {
        path.ClosePath();
    }

    private void MoveTo(PathGeometry path, CssValue[] args)
    {
        double x = ToDouble(args[0]);
        double y = ToDouble(args[1]);
        path.MoveTo(x, y);
    }

    private void LineTo(PathGeometry path, CssValue[] args)
    {
        double x = ToDouble(args[0]);
        double y = ToDouble(args[1]);
        path.LineTo(x, y);
    }

    private void QuadraticCurveTo(PathGeometry path, CssValue[] args)
    {
        double controlX = ToDouble(args[0]);
        double controlY = ToDouble(args[1]);
        double x = ToDouble(args[2]);
        double y = ToDouble(args[3]);
        path.QuadraticCurveTo(controlX, controlY, x, y);
    }

    /// <summary>
    /// Arguments are the first control point, the second control point and then the end point, six
    /// numbers in all.
    /// </summary>
    private void BezierCurveTo(PathGeometry path, CssValue[] args)
    {
        double control1X = ToDouble(args[0]);
        double control1Y = ToDouble(args[1]);
        double control2X = ToDouble(args[2]);
        double control2Y = ToDouble(args[3]);
        double x = ToDouble(args[4]);
        double y = ToDouble(args[5]);
        path.BezierCurveTo(control1X, control1Y, control2X, control2Y, x, y);
    }

    private void ArcTo(PathGeometry path, CssValue[] args)
    {
        double x1 = ToDouble(args[0]);
        double y1 = ToDouble(args[1]);
        double x2 = ToDouble(args[2]);
        double y2 = ToDouble(args[3]);
        double radius = ToDouble(args[4]);
        path.ArcTo(x1, y1, x2, y2, radius);
    }

    private void Rect(PathGeometry path, CssValue[] args)
    {
        double x = ToDouble(args[0]);
        double y = ToDouble(args[1]);
        double width = ToDouble(args[2]);
        double height = ToDouble(args[3]);
        path.Rect(x, y, width, height);
    }

    /// <summary>
    /// Five arguments call the five-number overload. Six arguments add a flag converted to bool, so
    /// a value such as the string "true" or the number 1 becomes true. Any other count throws
    /// NotImplementedException, with the count formatted into the message.
    /// </summary>
    private void Arc(PathGeometry path, CssValue[] args)
    {
        switch (args.Length)
        {
            case 5:
                path.Arc(ToDouble(args[0]), ToDouble(args[1]), ToDouble(args[2]), ToDouble(args[3]), ToDouble(args[4]));
                return;
            case 6:
                path.Arc(ToDouble(args[0]), ToDouble(args[1]), ToDouble(args[2]), ToDouble(args[3]), ToDouble(args[4]),
                    (bool)Convert.ChangeType(args[5].GetValue(), typeof(bool)));
                return;
            default:
                throw new NotImplementedException(string.Format(ResourceStrings.GetString(990685653), (object)args.Length));
        }
    }

    /// <summary>
    /// Uses the same dispatch as Arc, with seven numbers plus an optional eighth argument converted
    /// to bool.
    /// </summary>
    private void Ellipse(PathGeometry path, CssValue[] args)
    {
        switch (args.Length)
        {
            case 7:
                path.Ellipse(ToDouble(args[0]), ToDouble(args[1]), ToDouble(args[2]), ToDouble(args[3]), ToDouble(args[4]), ToDouble(args[5]), ToDouble(args[6]));
                return;
            case 8:
                path.Ellipse(ToDouble(args[0]), ToDouble(args[1]), ToDouble(args[2]), ToDouble(args[3]), ToDouble(args[4]), ToDouble(args[5]), ToDouble(args[6]),
                    (bool)Convert.ChangeType(args[7].GetValue(), typeof(bool)));
                return;
            default:
                throw new NotImplementedException(string.Format(ResourceStrings.GetString(990685229), (object)args.Length));
        }
    }

    /// <summary>
    /// Converts through Convert.ChangeType, so numeric types and numeric strings (parsed with the
    /// current culture) become double. A null value throws InvalidCastException, and a non-numeric
    /// string throws FormatException.
    /// </summary>
    private static double ToDouble(CssValue value)
    {
        return (double)Convert.ChangeType(value.GetValue(), typeof(double));
    }
}
