/*
 * Resolves an output value eqwe from the input string eqwd when the second override runs. One
 * fixed input takes a property text from the target's context, and another fixed input maps to the
 * key string set in the constructor. Any other input is copied when it parses as an integer, and
 * otherwise the output stays at that key.
 */
using System;

internal sealed class AutoValueNode : ModelBase
{
    public AutoValueNode(string a, ReportElement b)
    {
        this.eqwd = a;
        this.target = b;
        this.isActive = true;
        this.key = StringDecoder2.GetString(1580692817);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a) { }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        this.eqwe = this.key;
        bool flag = false;
        // Int32.MinValue acts as the failure sentinel here, so an input that really rounds to
        // Int32.MinValue is treated as a non-number.
        if (ValueConverter5.ParseIntegerRounded(this.eqwd) != Int32.MinValue) { flag = true; }
        if (this.eqwd.Equals(StringDecoder2.GetString(1580722336)))
            this.eqwe = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580655182));
        else if (this.eqwd.Equals(StringDecoder2.GetString(1580692817)))
            this.eqwe = StringDecoder2.GetString(1580692817);
        else if (flag) { this.eqwe = this.eqwd; }
    }
}
