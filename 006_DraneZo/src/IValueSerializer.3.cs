/// <summary>
/// Writes a content argument with children to a binary writer; reading back may yield null.
/// </summary>
internal interface IValueSerializer {
    void Serialize(IBinaryWriter2 writer, ContentArgument argument, IChildCollection children);
    System.Nullable<ContentArgument> Deserialize(ITextStreamReader reader);
}
