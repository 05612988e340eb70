/// <summary>
/// Gets an array view from a script value. A value that is not a LongArray is reported through
/// ThrowNotAllowed, and so is a view that is out of bounds.
/// </summary>
internal static class ResultExtensions {
    internal static TypedArrayPrototype.ArrayView GetArrayView(this ScriptValue2 value, ContextState state, AccessMode mode) {
        if (!(value is LongArray array)) {
            ThrowHelper2.ThrowNotAllowed(state, null);
            return default(TypedArrayPrototype.ArrayView);
        }
        TypedArrayPrototype.ArrayView view = TypedArrayPrototype.CreateView(array, mode);
        // The view is created first and then checked, so an array that exists but whose view is
        // out of bounds is also rejected.
        if (view.IsOutOfBounds()) {
            ThrowHelper2.ThrowNotAllowed(state, null);
        }
        return view;
    }
}
