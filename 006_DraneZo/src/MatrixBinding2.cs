/*
 * Exposes a Matrix as six read-write float components, A to F, and seven methods that combine or
 * transform the matrix. Component getters box the float through dvgx, and setters convert the
 * incoming aabt value to float. Each method reads its arguments through aabo, converts them to
 * float or casts them to Matrix, and calls the matching matrix operation. It then wraps the
 * returned DomNode through NodeFactory.eizw and eizu, and a null result from any operation is
 * returned as null instead of being wrapped.
 */
using System;

internal sealed class MatrixBinding2 : BindingBase<Matrix>
{
    public MatrixBinding2(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666237837);
    }

    protected override void RegisterMembers(BindingRegistry<Matrix>.Registrar registrar)
    {
        // Component properties are registered first, each with ValueKind.ReadWrite and a setter.
        // The later dvha calls register callable methods that take an argument array.
        registrar.dvhb(StringTable.xmu(1666469351), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetA), new Action<Matrix, ResultValue>(SetA));
        registrar.dvhb(StringTable.xmu(1666510767), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetB), new Action<Matrix, ResultValue>(SetB));
        registrar.dvhb(StringTable.xmu(1666466459), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetC), new Action<Matrix, ResultValue>(SetC));
        registrar.dvhb(StringTable.xmu(1666466319), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetD), new Action<Matrix, ResultValue>(SetD));
        registrar.dvhb(StringTable.xmu(1666466693), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetE), new Action<Matrix, ResultValue>(SetE));
        registrar.dvhb(StringTable.xmu(1666466600), ValueKind.ReadWrite, new Func<Matrix, ResultValue>(GetF), new Action<Matrix, ResultValue>(SetF));
        registrar.dvha(StringTable.xmu(1666466190), new Func<Matrix, ResultValue[], ResultValue>(Multiply));
        registrar.dvha(StringTable.xmu(1666573931), new Func<Matrix, ResultValue[], ResultValue>(Translate));
        registrar.dvha(StringTable.xmu(1666575992), new Func<Matrix, ResultValue[], ResultValue>(Scale));
        registrar.dvha(StringTable.xmu(1666237853), new Func<Matrix, ResultValue[], ResultValue>(ScaleNonUniform));
        registrar.dvha(StringTable.xmu(1666575959), new Func<Matrix, ResultValue[], ResultValue>(Rotate));
        registrar.dvha(StringTable.xmu(1666237879), new Func<Matrix, ResultValue[], ResultValue>(SkewX));
        registrar.dvha(StringTable.xmu(1666237883), new Func<Matrix, ResultValue[], ResultValue>(SkewY));
    }

    private ResultValue GetA(Matrix matrix)
    {
        return dvgx((object) matrix.A);
    }

    private void SetA(Matrix matrix, ResultValue value)
    {
        // Convert.ChangeType handles ints, doubles and numeric strings, so 2 becomes 2f and 0.1
        // becomes the nearest float. A null value throws InvalidCastException. B to F use the same
        // conversion.
        matrix.A = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetB(Matrix matrix)
    {
        return dvgx((object) matrix.B);
    }

    private void SetB(Matrix matrix, ResultValue value)
    {
        matrix.B = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetC(Matrix matrix)
    {
        return dvgx((object) matrix.C);
    }

    private void SetC(Matrix matrix, ResultValue value)
    {
        matrix.C = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetD(Matrix matrix)
    {
        return dvgx((object) matrix.D);
    }

    private void SetD(Matrix matrix, ResultValue value)
    {
        matrix.D = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetE(Matrix matrix)
    {
        return dvgx((object) matrix.E);
    }

    private void SetE(Matrix matrix, ResultValue value)
    {
        matrix.E = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetF(Matrix matrix)
    {
        return dvgx((object) matrix.F);
    }

    private void SetF(Matrix matrix, ResultValue value)
    {
        matrix.F = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue Multiply(Matrix matrix, ResultValue[] args)
    {
        // The first argument is cast directly rather than converted. Anything that is not a Matrix
        // throws InvalidCastException, while null reaches bdzi unchanged.
        Matrix other = (Matrix) args[0].aabo();
        DomNode result = matrix.bdzi(other);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue Translate(Matrix matrix, ResultValue[] args)
    {
        // The offsets come from separate arguments in order, x from args[0] and y from args[1].
        // Fewer than two arguments throws IndexOutOfRangeException before bdzk runs.
        float x = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        float y = (float) Convert.ChangeType(args[1].aabo(), typeof(float));
        DomNode result = matrix.bdzk(x, y);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue Scale(Matrix matrix, ResultValue[] args)
    {
        // A single factor is read here, while ScaleNonUniform reads separate x and y factors and
        // passes them to bdzm.
        float factor = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        DomNode result = matrix.bdzl(factor);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue ScaleNonUniform(Matrix matrix, ResultValue[] args)
    {
        float x = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        float y = (float) Convert.ChangeType(args[1].aabo(), typeof(float));
        DomNode result = matrix.bdzm(x, y);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue Rotate(Matrix matrix, ResultValue[] args)
    {
        // The angle is converted but not range-checked here, so a value such as 450 reaches bdzn
        // unchanged. SkewX and SkewY pass their angle to bdzr and bdzs the same way.
        float angle = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        DomNode result = matrix.bdzn(angle);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue SkewX(Matrix matrix, ResultValue[] args)
    {
        float angle = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        DomNode result = matrix.bdzr(angle);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue SkewY(Matrix matrix, ResultValue[] args)
    {
        float angle = (float) Convert.ChangeType(args[0].aabo(), typeof(float));
        DomNode result = matrix.bdzs(angle);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }
}
