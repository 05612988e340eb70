/*
 * Describes one named resource by size and offset, together with a SettingsBlock owner.
 */
#pragma warning disable

internal sealed class ResourceEntry2 {
    private string name;

    private long size;

    private SettingsBlock owner;

    private long offset;

    public ResourceEntry2() {
        // Starting with a fresh SettingsBlock means GetOwner returns a non-null object until
        // SetOwner replaces it; size and offset start at zero.
        this.owner = new SettingsBlock();
    }

    public long GetSize() {
        return this.size;
    }

    public void SetSize(long size) {
        this.size = size;
    }

    public string GetName() {
        return this.name;
    }

    public void SetName(string name) {
        this.name = name;
    }

    public SettingsBlock GetOwner() {
        return this.owner;
    }

    public void SetOwner(SettingsBlock owner) {
        this.owner = owner;
    }

    public long GetOffset() {
        return this.offset;
    }

    public void SetOffset(long offset) {
        this.offset = offset;
    }
}
