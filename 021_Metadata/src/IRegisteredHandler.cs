/*
 * Abstract handler base exposing capability checks, a held container, and a lazily cached option
 * flag.
 */
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

internal abstract class IRegisteredHandler
{
    private readonly BindingKey key;
    private readonly ArrayLimiter container;
    private bool? optionEnabled;
    public abstract bool IsEnabled();
    public abstract bool SupportsPreview();
    public abstract bool SupportsMultiPage();
    /// <summary>
    /// The key is asked only on the first call; later calls return the cached result.
    /// </summary>
    internal bool IsOptionEnabled() => optionEnabled ?? (optionEnabled = key.IsEnabled()).Value;

    internal ArrayLimiter GetContainer() => this.container;
}
