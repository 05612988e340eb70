internal interface IJobQueue
{
/// <summary>
/// Enqueue adds one job item. The interface has no dequeue member.
/// </summary>
void Enqueue(JobItem words);
} // END interface
