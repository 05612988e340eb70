/*
 * Exposes type pkb through the qcl base. Five names are registered through duum and one as a
 * read-only member. InvokeMember routes each name to a pkb method, unwrapping nmm arguments and
 * wrapping the results.
 */
using System;

internal sealed partial class mxo : qcl {
    static mxo() {
        ddux = typeof(pkb);
    }

    public override void RegisterDefaults() {
        this.duum(kgl.cqek(-2018035804));
        this.duum(kgl.cqek(-2017759074));
        this.duum(kgl.cqek(-2018216992));
        this.duum(kgl.cqek(-2018037905));
        this.duum(kgl.cqek(-2018041158));
        this.duun(kgl.cqek(-2018205989), jp.Read);
    }

    public override Type GetTargetType() => ddux;

    protected override sbi InvokeMember(string name, sbi target, sbi[] arg) {
        pkb pkb1 = (pkb)target.__n8b37574e222aa689cc9a221b();
        if (name == kgl.cqek(-2018035804)) {
            pkb1.dqfr((nmm)arg[0].__nd6e2452cac5c6e301490f926());
        } else if (name == kgl.cqek(-2017759074)) {
            pkb1.dqfs((nmm)arg[0].__nd6e2452cac5c6e301490f926(), (nmm)arg[1].__nd6e2452cac5c6e301490f926());
        } else if (name == kgl.cqek(-2018216992)) {
            // Lookups through dqft and dqfu map a null result to dgxt, and otherwise wrap the nmm
            // with its runtime type; the three mutating calls also answer dgxt.
            nmm nmm1 = pkb1.dqft(arg[0].__nd64509af92c75a0a57ea5edd());
            if (null == nmm1)
            return this.dgxt();
            return this.dgxx(nmm1, nmm1.GetType());
        } else if (name == kgl.cqek(-2018037905)) {
            nmm nmm2 = pkb1.dqfu(arg[0].ToString());
            if (null == nmm2)
            return this.dgxt();
            return this.dgxx(nmm2, nmm2.GetType());
        } else if (name == kgl.cqek(-2018041158)) {
            pkb1.dqfw((nmm)arg[0].__nd6e2452cac5c6e301490f926());
        } else if (name == kgl.cqek(-2017959969)) {
            return this.dgya(pkb1.dqfq());
        } else {
            // An unknown name throws gcg; there is no fallback to a base implementation.
            throw new gcg(kgl.cqek(-2019261682));
        }
        return this.dgxt();
    }
}
