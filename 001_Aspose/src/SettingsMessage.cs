/// <summary>
/// Settings record read from a tagged stream. ReadFrom sets only the fields whose tags it
/// recognizes.
/// </summary>
internal sealed class SettingsMessage {
    internal SettingsMessage() {
    }

    /// <summary>
    /// Reads a length prefix through ReadLengthAndPush, then loops over tags until a tag of kind 0
    /// ends the message. Tag 1 is an int, tags 9 to 14 are flags, and tags 15 and 16 are strings. A
    /// repeated tag overwrites the earlier value. ReserveLength, BlockSize, BlockOffset,
    /// UseCompression, ItemCount and IsDefault are not set by this loop.
    /// </summary>
    internal void ReadFrom(RecordReader4 pM) {
        pM.ReadLengthAndPush();
        for (;;) {
            ParseToken token = pM.ReadTag();
            switch (token.Kind) {
                case 0:
                    return;
                case 1:
                    FormatVersion = pM.ReadInt32();
                    break;
                case 9:
                    IsHidden = pM.ReadBool();
                    break;
                case 10:
                    IsLocked = pM.ReadBool();
                    break;
                case 11:
                    IsVisible = pM.ReadBool();
                    break;
                case 12:
                    IsEnabled = pM.ReadBool();
                    break;
                case 13:
                    IsEncrypted = pM.ReadBool();
                    break;
                case 14:
                    IsReadOnly = pM.ReadBool();
                    break;
                case 15:
                    Title = pM.ReadString();
                    break;
                case 16:
                    Description = pM.ReadString();
                    break;
                // An unrecognized tag is skipped using its payload, so reading continues past it.
                default:
                    pM.SkipField(token.Payload);
                    break;
            }
        }
    }

    internal int FormatVersion;

    internal int ReserveLength;

    internal int BlockSize;

    internal int BlockOffset;

    internal bool UseCompression;

    internal int ItemCount;

    internal bool IsHidden;

    internal bool IsLocked;

    internal bool IsVisible;

    internal bool IsEnabled;

    internal bool IsDefault;

    internal bool IsEncrypted;

    internal bool IsReadOnly;

    internal string Title;

    internal string Description;
}
