/// <summary>
/// Creates an ITaskExecutor for a given name.
/// </summary>
internal interface ITaskFactory {
    ITaskExecutor Create(string name);
}
