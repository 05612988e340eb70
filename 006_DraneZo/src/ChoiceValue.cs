/*
 * Defines a fixed set of shared ChoiceValue instances and looks them up in the static all array,
 * either by name ignoring case or by index. A lookup that finds nothing raises ArgumentException.
 * ReadResolve maps a value back to the shared instance that has the same name.
 */
using System;
using System.Text;

internal sealed class ChoiceValue : NamedIndex
{
    private static string[] names;
    private static PropertyId[] propertyIds;
    public static ChoiceValue Default;
    public static ChoiceValue Choice2;
    public static ChoiceValue Medium;
    public static ChoiceValue Choice4;
    public static ChoiceValue Bold;
    public static ChoiceValue Choice6;
    public static ChoiceValue Choice7;
    public static ChoiceValue Strike;
    public static ChoiceValue Choice9;
    public static ChoiceValue Choice10;
    private static ChoiceValue[] all;
    /// <summary>
    /// Both sides are lowered with the current culture, so "BOLD" and "bold" match the same entry,
    /// and the first match in array order wins.
    /// </summary>
    public static ChoiceValue Find(string spec) {
        for (int i = 0; i < all.Length; i++) {
            if (all[i].GetName().ToLower() == spec.ToLower()) { return all[i]; }
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1579533259) + spec);
    }
    
    public static ChoiceValue Find(int value) {
        for (int i = 0; i < all.Length; i++) {
            if (all[i].GetIndex() == value) { return all[i]; }
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1579533259) + value.ToString());
    }
    private System.Object ReadResolve() { return Find(GetName()); }
    public override string ToString() {
        string prefix = StringDecoder2.GetString(1579537440);
        return prefix + GetName();
    }
}
