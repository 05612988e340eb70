/*
 * Wraps another ISerializableAsString, passes its kind through, and adds text from the string
 * table around its formatted output according to that kind.
 */
using System;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class FormattingDecorator : ISerializableAsString
{
    private readonly ISerializableAsString inner;

    public FormattingDecorator(ISerializableAsString typeChecker) => this.inner = typeChecker;

    [SpecialName]
    public FormatKind2 NumberingKind() => this.inner.NumberingKind();

    /// <summary>
    /// Kinds 0, 2 and 3 add the same suffix. Kind 1 gets a prefix and a different suffix. Any other
    /// kind throws ArgumentException, whose message ends with param.
    /// </summary>
    public string Format(object param)
    {
        switch (this.inner.NumberingKind())
        {
            case (FormatKind2) 0:
                return this.inner.Format(param) + StringTable5.Lookup(-844702073);
            case (FormatKind2) 1:
                return StringTable5.Lookup(-844758401) + this.inner.Format(param) + StringTable5.Lookup(-845043472);
            case (FormatKind2) 2:
                return this.inner.Format(param) + StringTable5.Lookup(-844702073);
            case (FormatKind2) 3:
                return this.inner.Format(param) + StringTable5.Lookup(-844702073);
            default:
                throw new ArgumentException(StringTable5.Lookup(-843791513) + param);
        }
    }
}
