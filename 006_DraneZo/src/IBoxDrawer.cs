/// <summary>
/// Declares box drawing from a position plus width and height, or plus one size.
/// </summary>
internal interface IBoxDrawer : IBoxBase {
    void DrawBox(int x, int y, int width, int height);

    void DrawBox(int x, int y, int size);
}
