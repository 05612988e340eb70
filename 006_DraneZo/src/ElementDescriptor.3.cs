/// <summary>
/// Adds an enabled flag and an arbitrary tag to the ElementBase13 element. Both setters are
/// private, so the nested Builder is the only code outside the instance that can set them. Each
/// builder method changes the instance in place and returns the builder, which lets calls be
/// chained.
/// </summary>
internal sealed class ElementDescriptor : ElementBase13 {
    private bool isEnabled;
    private object tag;
    internal bool IsEnabled() {
        return isEnabled;
    }
    private void SetEnabled(bool enabled) {
        isEnabled = enabled;
    }
    internal object GetTag() {
        return tag;
    }
    private void SetTag(object newTag) {
        tag = newTag;
    }
    internal sealed class Builder : ElementBase16.BuilderBase<ElementDescriptor> {
        public ElementDescriptor.Builder WithName(string name) {
            Instance.SetName(name);
            return this;
        }
        /// <summary>
        /// The owner is created by whatever factory CreationContext reports as current, using T and
        /// the given kind byte, and is then passed to the overload below.
        /// </summary>
        public ElementDescriptor.Builder WithOwner<T>(byte kind) {
            ElementFactory factory = CreationContext.GetCurrent();
            return WithOwner(factory.Create<T>(kind));
        }
        public ElementDescriptor.Builder WithOwner(ElementOwner owner) {
            Instance.SetOwner(owner);
            return this;
        }
        /// <summary>
        /// The builder can only turn the flag on; a descriptor that never calls this stays
        /// disabled, because the field defaults to false.
        /// </summary>
        public ElementDescriptor.Builder Enabled() {
            Instance.SetEnabled(true);
            return this;
        }
        public ElementDescriptor.Builder WithTag(object newTag) {
            Instance.SetTag(newTag);
            return this;
        }
    }
}
