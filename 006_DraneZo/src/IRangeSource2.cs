/// <summary>
/// Provides start and end boundary nodes, four range values and four integer indices, each through
/// its own getter.
/// </summary>
internal interface IRangeSource2
{
    SpatialNode GetStartBoundary();
    SpatialNode GetEndBoundary();
    IRangeValue GetFirstRange();
    IRangeValue GetSecondRange();
    IRangeValue GetThirdRange();
    IRangeValue GetFourthRange();
    int GetFirstIndex();
    int GetSecondIndex();
    int GetThirdIndex();
    int GetFourthIndex();
}
