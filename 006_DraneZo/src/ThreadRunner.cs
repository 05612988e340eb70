/*
 * Runs a subclass's Run method on a new thread and reports whether that thread is still alive.
 */
using System.Threading;

internal abstract class ThreadRunner
{
  private Thread thread;

  protected abstract void Run();

  public void Start()
  {
    this.thread = new Thread(new ThreadStart(this.Run));
    this.thread.Start();
  }

  public bool IsRunning() => this.thread.IsAlive;
}
