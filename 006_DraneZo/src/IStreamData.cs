/// <summary>
/// Gives raw and decoded bytes, a compression flag, a syr filter and a length.
/// </summary>
internal interface IStreamData
{
    byte[] GetData();
    
    byte[] GetDecodedData();
    
    bool IsCompressed();
    
    syr GetFilter();
    
    int GetLength();
}
