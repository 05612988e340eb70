internal sealed partial class ImageLayer : LayerBase {
    /// <summary>
    /// The base receives parent, id and three zero floats. Depth starts at 0, and width, id, image
    /// and top come from the arguments.
    /// </summary>
    public ImageLayer ( LayerOwner parent , System . Drawing . Image image , int x , int id , int width , int y , int z , int top )
        : base ( parent , id , 0f , 0f , 0f )
    { this . depth = 0 ;
        this . width = width ;
        this . id = id ;
        this . image = image ;
    this . top = top ;
    }
    public int GetTop ( ) { return top ; }
    public System . Drawing . Image GetImage ( ) { return image ; }
    public int GetWidth () { return width ; }
    /// <summary>
    /// The constructor does not set height; SetHeight and GetHeight override the base accessors for
    /// it.
    /// </summary>
    public override int GetHeight () { return height ; }
    public override int GetDepth () { return depth ; }
    public void SetTop ( int value ) => this . top = value ;
    public void SetDepth ( int value ) => this . depth = value ;
    public override void SetHeight ( int value ) => this . height = value ;
}
