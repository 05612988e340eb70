/*
 * An overlay backed by the qrv map in ahqm, whose geometry is computed once by InitializeAt and
 * then served from fields. GetBounds triggers that step with offset 0, but GetOrigin, GetExtent
 * and GetCenter do not, so they return unset fields until InitializeAt has run.
 */
using System;
using System.Drawing;

internal sealed partial class TileOverlay : OverlayBase
{
    internal override void OnActivated()
    {
        base.OnActivated();
        __n5e075c3fcea308c0fc444692().__ndcc5eae7e4a688d22216c278(this);
        __na2cd601d0e7f0caa09f5b011().ajpu().dpss(this);
    }

    internal override void OnInitialize()
    {
        // Calls acol with a fixed string when no map is attached yet, then registers this overlay.
        if (ahqm == null)
        {
            acol(StringTable.xlq(-320216852));
        }
        __n5e075c3fcea308c0fc444692().__nec8d6bb862574816f7e80aea(this);
    }

    internal override void HandleMessage(vae message, string name, string value)
    {
        if (StringTable.xlq(-319927790).Equals(name))
        {
            acok(message, name, value);
        }
    }

    public override string __nc8dc8f01aceddd9f9a947208()
    {
        return StringTable.xlq(-319858450);
    }

    public override int GetCategoryId()
    {
        return 37;
    }

    /// <summary>
    /// The awpg flag makes this run only once, so a later offset is ignored. Origin and extent are
    /// stored before the center is computed from them; e.g. offset 5 queries the map at Point(5,
    /// 5).
    /// </summary>
    internal void InitializeAt(int offset)
    {
        if (!awpg)
        {
            qrv map = (qrv)ahqm;
            qpr<fyl, fyl> range = map.__na5dcbb7511ca5026eafe6433(new Point(offset, offset));
            awpi = range.ecfl();
            awpj = range.ecfn();
            awpf = map.__n6cd8be84e5e4e74dd68d3925(GetOrigin(), GetExtent());
            awph = map.ecqv();
            awpg = true;
        }
    }

    private void InitializeAt() => InitializeAt(0);

    internal override fyl GetOrigin() => awpi;

    public override fyl GetExtent()
    {
        return awpj;
    }

    internal override fyl GetCenter()
    {
        return awpf;
    }

    public override fyl GetBounds()
    {
        InitializeAt();
        return awph;
    }

    public qrv GetMap()
    {
        return (qrv)ahqm;
    }
}
