/// <summary>
/// Holds a DataModel beside a payload that subclasses define. The constructor always starts with a
/// new model, and SetModel can replace it, including with null. Two holders are equal only when
/// their runtime types match and their models are equal or both null. The hash follows the model,
/// and a null model hashes to 0.
/// </summary>
internal abstract class ModelHolderBase : IValueHolder2 {
    internal DataModel model;
    public abstract object GetPayload();
    public ModelHolderBase() {
        Initialize();
    }
    private void Initialize() {
        model = new DataModel();
    }
    public virtual DataModel GetModel() {
        return model;
    }
    public virtual void SetModel(DataModel value) {
        model = value;
    }
    public override bool Equals(object obj) {
        if (ReferenceEquals(this, obj)) {
            return true;
        }
        if (obj == null) {
            return false;
        }
        if (GetType() != obj.GetType()) {
            return false;
        }
        ModelHolderBase other = (ModelHolderBase)obj;
        if (model == null) {
            if (other.model != null) {
                return false;
            }
        } else if (!model.Equals(other.model)) {
            return false;
        }
        return true;
    }
    public override int GetHashCode() {
        return model == null ? 0 : model.GetHashCode();
    }
}
