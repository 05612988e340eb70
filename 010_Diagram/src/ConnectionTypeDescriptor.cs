/// <summary>
/// Text node built only from fixed constants passed to its base constructor.
/// </summary>
internal sealed class ConnectionTypeDescriptor : TextNodeBase  {

        public ConnectionTypeDescriptor()
        : base(3, StringTable.GetString2(-231465879), 16625)
    {
    }
}
