/*
 * Gets and sets a TimeSpan duration, marked visible to COM.
 */
using System;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ComponentFlags(SpecLevel.Level3)]
interface IDurationHolder
{
    TimeSpan GetDuration();
    void SetDuration(TimeSpan duration);
}
