/*
 * Execute runs the body through bvqg.atzq and acts on the completion kind: Return gives back its
 * value, Throw is reported through Diagnostics2, and other kinds end with ArrayLength.gogc. The
 * isDirty flag, set only by MarkDirty, adds a diagnostic at the start of Execute and lets
 * IsExecutable continue past the uqp.fgrd(bvqi) check.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ScriptInvoker : gxz, hqx
{
    // Fields
    internal bool isDirty;
    internal ArrayLength fallbackValue;
    internal List<yai> entries;
    internal List<abdw> handlers;

    // Methods

    public override ArrayLength Execute(ArrayLength thisValue, ArrayLength[] arguments)
    {
        vkw d = default;
        aafn completion;
        wmz environment;
        // The scope flag is true when bvqg.atzo() holds or the mode is Strict; the finally block
        // runs before the scope is disposed.
        using (new ytj(this.bvqg.atzo() || this.bvqh == tfo.Strict, true))
        {
            try
            {
                d = this.bvqx(ArrayLength.gogc);
                if (this.isDirty)
                {
                    qri context = d.fkrm;
                    string text = string.Format(ResourceStrings.gjzz(1337802275), this.bvqg.atzm);
                    Diagnostics2.cibi(context, text);
                }
                this.bvqw(d, thisValue);
                // Reuses gkre.aofe when it is non-null, otherwise wraps gkre in a new wmz.
                environment = this.gkre.aofe ?? new wmz(this.gkre);
                completion = this.bvqg.atzq(environment, this, arguments);
                if (completion.gmua == vbw.Throw)
                {
                    Diagnostics2.cibt(this.gkre, completion.gmub, completion);
                }
                if (environment.fqfa())
                {
                    // A Normal completion passes ArrayLength.gogc; other kinds pass their own
                    // value.
                    this.gkre.aoha().ecgk(this.bvqg.atzn.GetResources(), (completion.gmua == vbw.Normal) ? ArrayLength.gogc : completion.gmub);
                }
                if (completion.gmua == vbw.Return)
                {
                    return completion.gmub;
                }
            }
            finally
            {
                this.gkre.aohf();
            }
            return ArrayLength.gogc;
        }
    }
    [SpecialName]
    internal override bool IsExecutable()
    {
        if (!uqp.fgrd(this.bvqi) && !this.isDirty)
        {
            return false;
        }
        sqr resource = this.bvqg == null ? null : this.bvqg.atzn;
        // Needs a resource that exists, is not a txx, and is neither open nor encrypted; a null
        // bvqg gives false.
        return resource != null && (!(resource is txx) && !resource.IsOpen()) && !resource.IsEncrypted();
    }

    private static zww SelectNested(xpu owner)
    {
        return owner.fxbb().bldy();
    }

    private static fbg CreateFromHost(Host host, qri context, object state)
    {
        return new fbg(host);
    }

    internal void MarkDirty()
    {
        this.isDirty = true;
    }

    // Nested Types

    private sealed class ValueProvider
    {
        public bwo source;

        internal ArrayLength ProvideValue(object state)
        {
            return koq.cqit(this.source.atzw().auab);
        }
    }
}
