/// <summary>
/// Brackets operations with Begin or BeginAt, End and Commit, records plain and detailed messages
/// and warnings tied to a source object, and exposes a long and an object value.
/// </summary>
interface IOperationLog
{
    long GetLong();
    object GetValue();
    void Begin();
    void BeginAt(int position);
    void End();
    void Commit();
    void Log(object source, string message);
    void LogDetailed(object source, string message, string details);
    void Warn(object source, string message);
    void WarnDetailed(object source, string message, string details);
}
