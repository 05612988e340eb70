namespace DraneZo
{
	/// <summary>
	/// NoTag is 0, so default(TagKind) is NoTag.
	/// </summary>
	internal enum TagKind : int
	{
		NoTag,
		LigTag,
		ListTag,
		ExtTag
	}
}
