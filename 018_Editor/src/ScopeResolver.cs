/// <summary>
/// Looks up inherited background settings by scanning the resolver's declaration collections from
/// last to first, so the latest collection wins. In each collection a dedicated key is checked
/// before the shorthand BackgroundStyle key, and the first hit ends the scan.
/// </summary>
internal sealed class ScopeResolver
{
    private readonly Resolver resolver;

    internal ScopeResolver(Resolver resolver)
    {
        this.resolver = resolver;
    }

    internal PackedColor ResolveContext()
    {
        for (int i = this.resolver.GetItemCount() - 1; 0 <= i; --i)
        {
            DeclarationCollection declarations = this.resolver.GetItems()[i];

            if (declarations.Contains(StringResolver.bsm(-1069137610)))
            {
                return declarations.GetDeclaration<BackgroundColorValue>().GetColor();
            }

            if (declarations.Contains(StringResolver.bsm(-1069118889)))
            {
                // For the shorthand, the color is read from its size part.
                return declarations.GetDeclaration<BackgroundStyle>().GetSize().GetColor();
            }
        }
        // If no collection matches, this falls back to PackedColor.NamedColors.Default;
        // FindContextValue returns null instead.
        return PackedColor.NamedColors.Default;
    }

    internal IOptionalValue FindContextValue()
    {
        for (int i = this.resolver.GetItemCount() - 1; 0 <= i; --i)
        {
            DeclarationCollection declarations = this.resolver.GetItems()[i];
            if (declarations.Contains(StringResolver.bsm(-1069137769)))
            {
                return declarations[StringResolver.bsm(-1069137769)];
            }
            if (declarations.Contains(StringResolver.bsm(-1069118889)))
            {
                return declarations.GetDeclaration<BackgroundStyle>().GetPosition();
            }
        }
        return null;
    }
}
