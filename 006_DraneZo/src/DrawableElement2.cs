/// <summary>
/// Base for items that draw themselves at a location on a Graphics, each carrying an integer layer.
/// </summary>
internal abstract class DrawableElement2 {
    private int layer;
    public abstract void Draw(System.Drawing.Graphics graphics, System.Drawing.PointF location);

    public int GetLayer() {
        {
            int value = this.layer;
            return value;
        }
    }

    public void SetLayer(int value) {
        this.layer = value;
    }
}
