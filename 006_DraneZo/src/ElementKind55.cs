/// <summary>
/// Exposes a scriptable radial-gradient DOM element whose six length attributes are created lazily
/// rather than in a constructor. Each property getter builds its AnimatedLength2 on first access,
/// stores it in the matching field, and returns its animated view. Attributes that are never read
/// are never allocated.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGRadialGradientElement")]
[Priority(PriorityLevel.High)]
sealed class ElementKind55 : SvgGradientElement
{
    #region Fields

    /// <summary>
    /// Each of these six fields stays null until its own getter first runs, and only that getter
    /// assigns it.
    /// </summary>
    private AnimatedLength2 _cx;
    private AnimatedLength2 _cy;
    private AnimatedLength2 _r;
    private AnimatedLength2 _fx;
    private AnimatedLength2 _fy;
    private AnimatedLength2 _fr;

    #endregion

    #region Properties

    [DomName("cx")]
    public LengthValue4 CenterX
    {
        get
        {
            // On the first read, the attribute is built and stored, so every later read reuses the
            // same AnimatedLength2 object.
            if (_cx == null)
                _cx = new AnimatedLength2(this, StringTable5.Lookup(-844957284), StringTable5.Lookup(-844913619));

            return _cx.AsAnimated();
        }
    }

    [DomName("cy")]
    public LengthValue4 CenterY
    {
        get
        {
            if (_cy == null)
                _cy = new AnimatedLength2(this, StringTable5.Lookup(-844683427), StringTable5.Lookup(-844913619));

            return _cy.AsAnimated();
        }
    }

    [DomName("r")]
    public LengthValue4 Radius
    {
        get
        {
            if (_r == null)
                _r = new AnimatedLength2(this, StringTable5.Lookup(-844728657), StringTable5.Lookup(-844913619));

            return _r.AsAnimated();
        }
    }

    [DomName("fx")]
    public LengthValue4 FocalX
    {
        get
        {
            // The fx and fy getters share a second key that differs from the one used for the
            // center and radius attributes.
            if (_fx == null)
                _fx = new AnimatedLength2(this, StringTable5.Lookup(-844922785), StringTable5.Lookup(-844755877));

            return _fx.AsAnimated();
        }
    }

    [DomName("fy")]
    public LengthValue4 FocalY
    {
        get
        {
            if (_fy == null)
                _fy = new AnimatedLength2(this, StringTable5.Lookup(-844686039), StringTable5.Lookup(-844755877));

            return _fy.AsAnimated();
        }
    }

    [DomName("fr")]
    public LengthValue4 FocalRadius
    {
        get
        {
            // The fr getter uses a second key of its own that no other getter here shares.
            if (_fr == null)
                _fr = new AnimatedLength2(this, StringTable5.Lookup(-844686064), StringTable5.Lookup(-844703343));

            return _fr.AsAnimated();
        }
    }

    #endregion
}
