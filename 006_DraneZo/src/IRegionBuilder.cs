/// <summary>
/// Fluent builder over xjv in which every method returns the builder; after the name, Place takes
/// four ints and PlaceScaled takes four floats.
/// </summary>
interface IRegionBuilder : xjv
{
    
    IRegionBuilder Named(string p0);
    
    IRegionBuilder Place(string p0, int p1, int p2, int p3, int p4);
    
    IRegionBuilder PlaceScaled(string p0, float p1, float p2, float p3, float p4);
}
