/*
 * A resource document that also stores a file extension. The extension is taken from the path,
 * given along with a stream, or copied from the source document when cloning into another
 * registry.
 */
using System.IO;
using IO = System.IO;
using Strings = StringDecoder2;

internal sealed class ResourceFile : ResourceDocument {
    private readonly string extension;
    private ResourceFile(ResourceRegistry4 registry, string path) : base(registry, path) {
        // Path.GetExtension keeps the leading dot and yields an empty string when the path has no
        // extension.
        extension = IO.Path.GetExtension(path);
    }
    private ResourceFile(ResourceRegistry4 registry, Stream stream, string extension, bool leaveOpen = false) : base(registry, stream, leaveOpen) {
        // A null or empty extension falls back to a fixed decoded default.
        this.extension = string.IsNullOrEmpty(extension) ? Strings.GetString(1580697593) : extension;
    }

    private ResourceFile(ResourceRegistry4 registry, ResourceFile source) : base(registry, source) {
        extension = source.extension;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetDescription() {
        return Strings.GetString(1580688911);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetExtensionName() {
        return Strings.GetString(1580704052) + extension;
    }
    internal override ResourceDocument CloneFor(ResourceRegistry4 registry) {
        // EnsureNotClosed runs before the copy constructor reads this instance's state.
        EnsureNotClosed();
        return new ResourceFile(registry, this);
    }
}
