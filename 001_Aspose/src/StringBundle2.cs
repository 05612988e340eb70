/// <summary>
/// Groups five mutable string fields into one value, with no behavior of its own.
/// </summary>
internal sealed class StringBundle2 {
        internal string first;
        internal string second;
        internal string third;
        internal string fourth;
        internal string fifth;
}
