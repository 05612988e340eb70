/// <summary>
/// Integer margins and padding, all zero on creation.
/// </summary>
internal sealed class Margins3
{
    
    public int left;
    
    public int top;
    
    public int right;
    
    public int bottom;
    
    public int padding;
    
    public Margins3()
    {
        this.left = 0;
        this.top = 0;
        this.right = 0;
        this.bottom = 0;
        this.padding = 0;
    }
}
