using System;
/// <summary>
/// COM-visible holder of a TimeSpan duration that can be read and replaced.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal interface IDurationHolder
{
    TimeSpan GetDuration();
    void SetDuration(TimeSpan duration);
}
