/*
 * Runs a subclass's RunWork on a new thread started by StartWork. IsRunning reports whether that
 * thread is still alive.
 */
using System.Threading;

[NameHint("Manual porting by design.")]
internal abstract class ThreadRunner
{
	private Thread m_thread;

	protected abstract void RunWork();

	protected ThreadRunner()
	{
	}

	public void StartWork()
	{
		// Each call creates and replaces the thread, so IsRunning tracks only the latest one.
		m_thread = new Thread(new ThreadStart(RunWork));
		m_thread.Start();
	}

	public bool IsRunning()
	{
		// m_thread stays null until StartWork runs, so call this only after StartWork.
		return m_thread.IsAlive;
	}
}
