/// <summary>
/// Writes an integer error code through the inherited scoped logger's Write.
/// </summary>
sealed class ErrorLogger : ScopedLogger
{
   public void LogErrorCode(int code)
   {
      base.Write(StringTable5.Lookup(-845047949), code);
   }
}
