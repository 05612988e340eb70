/*
 * Base class that requires a non-null binding source at construction, throwing
 * ArgumentNullException otherwise. Afterwards it exposes that source only through GetSource.
 */
using System;

internal abstract class ProviderBase2 {
    private IBindingInfo source;

    protected ProviderBase2(IBindingInfo a) {
        if (a != null) {
            SetSource(a);
        } else {
            throw new ArgumentNullException("mV");
        }
    }

    public IBindingInfo GetSource() {
        return source;
    }

    private void SetSource(IBindingInfo m) {
        source = m;
    }
}
