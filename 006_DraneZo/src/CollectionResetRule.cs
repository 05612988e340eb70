/// <summary>
/// ResetChildren casts the surface to IPathWriter and fetches its target, as bje when the writer is
/// nj and as yqp otherwise; either cast throws InvalidCastException on a mismatched type. When
/// bjye() is set, it calls __nf27a06442fb5a3efe0e35fb9 only if aoqy() is non-empty, then always
/// passes aora() to bjyd. GetNodeKind and ApplyFlags both use 128.
/// </summary>
internal sealed class CollectionResetRule : wia {
    public override void ResetChildren(IRenderSurface surface) {
        IPathWriter writer = (IPathWriter)(object)surface;
        if (writer is nj) {
            bje target = (bje)(object)writer.__nf4d25b4a2cebbb0b2afa3183();
            if (target.bjye() != null) {
                if (target.bjye().aoqy().Count != 0) {
                    target.__nf27a06442fb5a3efe0e35fb9();
                }

                target.bjyd(target.bjye().aora());
            }
        } else {
            yqp target = (yqp)(object)writer.__nf4d25b4a2cebbb0b2afa3183();
            if (target.bjye() != null) {
                if (target.bjye().aoqy().Count != 0) {
                    target.__nf27a06442fb5a3efe0e35fb9();
                }

                target.bjyd(target.bjye().aora());
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetNodeKind() {
        return fwnk(128);
    }

    public override void ApplyFlags(nzj flags) {
        flags.dwwy(128);
    }

    protected internal override void HandleVisit(aarv visitor) {
    }
}
