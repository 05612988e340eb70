/*
 * Lifecycle controls for start, stop, pause and resume, all taking no arguments.
 */
using DraneZo.Forms;
using DraneZo.Text;
using DraneZo;

internal interface IStateMachine2
{
  void Start();

  void Stop();

  void Pause();

  void Resume();
}
