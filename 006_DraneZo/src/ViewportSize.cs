/// <summary>
/// Holds a width and a height with plain getters and setters; CreateSize copies them into a new
/// Size2 with the inherited Left, ecck, ecci and ecch and a fixed 1.
/// </summary>
internal sealed class ViewportSize : GeometryDescriptor {
    public int GetWidth2() {
        return width;
    }

    public int GetHeight2() {
        return height;
    }

    public Size2 CreateSize() {
        return new Size2(Left, ecck, ecci, ecch, 1, width, height);
    }

    public void SetWidth(int a) {
        width = a;
    }

    public void SetHeight(int a) {
        height = a;
    }

    private int width;
    private int height;
}
