/// <summary>
/// Text cursor that advances, skips, seeks and marks positions, and returns its count, current mark
/// and text.
/// </summary>
internal interface ICounter
{
     void   Reset();
    int     Advance(int count);
    int     GetCount();
    int     GetPosition();
     void   Skip(int count); 
     void   Skip();
     void   Mark(int value);
     void   Seek(int position);
    int     GetMark();
    string GetText();
}
