/// <summary>
/// Callback signature receiving a sender and an IProgressInfo describing progress.
/// </summary>
internal delegate void ProgressHandler(object sender, IProgressInfo info);
