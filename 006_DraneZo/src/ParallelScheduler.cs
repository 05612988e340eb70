internal sealed partial class ParallelScheduler : SchedulerBase {
	/// <summary>
	/// The default is twice the processor count; for example, 8 processors give 16.
	/// </summary>
	public ParallelScheduler() { degreeOfParallelism = global::System.Environment.ProcessorCount * 2; }

	internal int GetDegreeOfParallelism() {
		return degreeOfParallelism;
	}

	internal void SetDegreeOfParallelism(int value) => degreeOfParallelism = value;

	public override TaskQueue<T> CreateQueue<T>(QueueSource<T> source) {
		// The degree is read when each queue is created and passed by value, so a later
		// SetDegreeOfParallelism affects only queues created after it.
		ParallelQueue<T> queue = new ParallelQueue<T>(source, GetDegreeOfParallelism());
		return queue;
	}
}
