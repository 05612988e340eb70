/// <summary>
/// Getter and setter for one enabled flag.
/// </summary>
interface IToggleable
{
    
    bool IsEnabled();
    
    void SetEnabled(bool p0);
}
