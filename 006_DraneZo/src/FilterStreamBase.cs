/*
 * Abstract Stream subclass that requires derived streams to implement one more member,
 * SetPosition, which takes an int.
 */
using System.IO;

abstract class FilterStreamBase : Stream
{
    public abstract void SetPosition(int position);
}
