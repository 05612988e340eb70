/// <summary>
/// Holds one mutable boolean, false until SetFlag changes it.
/// </summary>
internal sealed class FlagHolder
{
      private bool flag;

      internal bool GetFlag()
      {
            return flag;
      }

      internal void SetFlag(bool value)
      {
            flag = value;
      }
}
