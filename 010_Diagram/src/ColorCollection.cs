/// <summary>
/// A collection of System.Drawing colors; RemoveColor deletes a matching entry from InnerList.
/// </summary>
internal sealed class ColorCollection : Aspose.Diagram.Collection<System.Drawing.Color> {
    public ColorCollection() {
    }

    public void RemoveColor(System.Drawing.Color color) {
        InnerList.Remove(color);
    }
}
