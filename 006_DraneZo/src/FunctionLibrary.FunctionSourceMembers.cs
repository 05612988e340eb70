/*
 * Exposes members of FunctionSource by name. RegisterFunctions registers thirteen names through
 * asnp and one read-only mapping through asnq. Invoke unwraps the target to a FunctionSource and
 * dispatches on the requested name: paired names answer through bpim, bpib or bpin, seven return
 * arbb() directly, and an unmatched name throws UnsupportedException.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class FunctionLibrary : FunctionTableBase
{
    static FunctionLibrary() {
        acrc = typeof(FunctionSource);
    }
    public override void RegisterFunctions() {
        asnp(ResourceStrings.zpf(1901499256));
        asnp(ResourceStrings.zpf(1901499206));
        asnp(ResourceStrings.zpf(1901499225));
        asnp(ResourceStrings.zpf(1901710596));
        asnp(ResourceStrings.zpf(1901707391));
        asnp(ResourceStrings.zpf(1901499179));
        asnp(ResourceStrings.zpf(1901499197));
        asnp(ResourceStrings.zpf(1901499149));
        asnp(ResourceStrings.zpf(1901499164));
        asnp(ResourceStrings.zpf(1901499115));
        asnp(ResourceStrings.zpf(1901708081));
        asnp(ResourceStrings.zpf(1901710541));
        asnp(ResourceStrings.zpf(1901710498));
        asnq(ResourceStrings.zpf(1901251140), MappingKind.ReadOnly);
    }
    [SpecialName]
    public override Type ItemType() {
        return acrc;
    }
    protected override ValueBase Invoke(string name, ValueBase target, ValueBase[] args) {
        FunctionSource source = (FunctionSource)target.__n0cdc06e5e874f5df8c47a5b5();
        if (name == ResourceStrings.zpf(1901499256) || name == ResourceStrings.zpf(1901707391))
        {
            // When bpih returns false the result is arbb() and args[0] is never read, so an
            // argument is needed only when bpih is true.
            if (!source.bpih())
            {
                return arbb();
            }
            return arbi(source.bpim((ArgumentValue)args[0].__n4e155bd64dcc7e2cb9b97359()));
        }
        if (name == ResourceStrings.zpf(1901499206) || name == ResourceStrings.zpf(1901499197))
        {
            return arbi(source.bpib());
        }
        if (name == ResourceStrings.zpf(1901499225) || name == ResourceStrings.zpf(1901499149))
        {
            if (!source.bpih())
            {
                return arbb();
            }
            return arbi(source.bpin((ArgumentValue)args[0].__n4e155bd64dcc7e2cb9b97359()));
        }
        // These seven registered names do no work and always yield arbb().
        if (name == ResourceStrings.zpf(1901499179)
            || name == ResourceStrings.zpf(1901710596)
            || name == ResourceStrings.zpf(1901499164)
            || name == ResourceStrings.zpf(1901499115)
            || name == ResourceStrings.zpf(1901708081)
            || name == ResourceStrings.zpf(1901710541)
            || name == ResourceStrings.zpf(1901710498))
        {
            return arbb();
        }
        // Wraps the bpih flag itself through arbj.
        if (name == ResourceStrings.zpf(1901499074))
        {
            return arbj(source.bpih());
        }
        throw new UnsupportedException(ResourceStrings.zpf(1901498623));
    }
}
