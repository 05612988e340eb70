/// <summary>
/// Component of kind None that carries a TextPlacement. It can render only while that placement is
/// TextPlacement.Plain, and Run clears it.
/// </summary>
internal sealed class LinkedRequest : ComponentBase3
{
    private TextPlacement placement;

    internal LinkedRequest(TokenKind3 a, TextPlacement b)
        : base(ComponentKind.None, a)
    {
        placement = b;
    }

    /// <summary>
    /// Same as the first constructor, except that the extra byte goes to the base.
    /// </summary>
    internal LinkedRequest(TokenKind3 a, TextPlacement b, byte c)
        : base(ComponentKind.None, a, c)
    {
        placement = b;
    }

    internal TextPlacement GetRequest()
    {
        TextPlacement a = placement;

        return a;
    }

    internal void SetRequest(TextPlacement a)
    {
        placement = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool CanRender()
    {
        // Reference test, so an equal but separate TextPlacement instance gives false.
        bool a = ReferenceEquals(placement, TextPlacement.Plain);

        return a;
    }

    internal override void Run()
    {
        // After Run, Matches returns false until SetRequest supplies a placement again.
        placement = null;
    }

    internal override bool Matches(ComponentBase3 a, bool b = true)
    {
        if (!base.Matches(a, b))
        {
            return false;
        }

        if (placement == null)
        {
            return false;
        }

        LinkedRequest d = a as LinkedRequest;

        // Two requests match only when the base agrees and both hold the very same placement
        // instance. A null placement here has already returned false.
        return d != null && ReferenceEquals(placement, d.placement);
    }
}
