/*
 * Mutable pair of two public strings, a name and a value.
 */
using DraneZo;

sealed class NameValuePair {
    public string Name;
    public string Value;
}
