/// <summary>
/// Stores one bookmark as an ObjectPair and returns it through a setter and a getter.
/// </summary>
internal interface IBookmarkContainer
    {
        void SetBookmark(ObjectPair bookmark);

        ObjectPair GetBookmark();
    }
