/// <summary>
/// Delegate taking a list of ChangeRecord items and the Subscriber concerned, returning nothing; it
/// is marked COM-visible.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal delegate void BatchCompleted(System.Collections.Generic.IList<ChangeRecord> records, Subscriber subscriber);
