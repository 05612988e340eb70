/*
 * Wraps a non-null Asn1Integer, throwing ArgumentNullException otherwise, and exposes it through
 * both GetInner and Open; the static factories build the inner value from an object or a cell
 * range expression.
 */
using System;

internal sealed class ProxyWrapper : WritableContent {
    private readonly Asn1Integer inner;

    public ProxyWrapper(Asn1Integer inner) {
        this.inner = inner ?? throw new ArgumentNullException(StringTable.xjd(-301737608));
    }

    /// <summary>
    /// A null input returns null, and an existing wrapper is returned unchanged instead of being
    /// wrapped again.
    /// </summary>
    public static ProxyWrapper FromObject(object value) {
        if (value == null) {
            return null;
        }
        ProxyWrapper wrapper = value as ProxyWrapper;
        if (wrapper != null) {
            return wrapper;
        }
        return new ProxyWrapper(Asn1Integer.axft(value));
    }

    public static ProxyWrapper FromSource(CellRangeExpression source, bool flag) {
        return new ProxyWrapper(Asn1Integer.axft(source, flag));
    }

    public static ProxyWrapper FromSourceAlt(CellRangeExpression source, bool flag) {
        return new ProxyWrapper(Asn1Integer.axfu(source, flag));
    }

    public Asn1Integer GetInner() {
        return inner;
    }

    public override BinaryObject Open() {
        return inner;
    }
}
