/// <summary>
/// Severity levels rise from Low = 1 to Critical = 4, so numeric comparison orders them; 0 has no
/// name.
/// </summary>
internal enum Severity
{
    Critical = 4, 
    High = 3, 
    Medium = 2, 
    Low = 1    
}
