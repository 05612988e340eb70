/// <summary>
/// Copies the items of an ItemList or ItemCollection into a new array through their Items sequence.
/// </summary>
internal sealed class ArrayHelpers {
    public static T[] ToArray<T>(ItemList<T> list) {
        T[] result = list.Items.ToArray();
        return result;
    }

    public static T[] ToArray<T>(ItemCollection<T> collection) {
        return collection.Items.ToArray();
    }
}
