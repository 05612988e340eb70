/*
 * Extension methods on Logger that pair a fixed LogCategories value with text fetched from
 * StringTable2 by numeric key, and forward both, plus any caller message or exception, to Logger's
 * LogMessage, LogProblem or LogVerbose. Each method is marked NoInlining, so the JIT keeps it as
 * its own call frame rather than folding it into the caller. The methods share no state, and
 * StringTable2.GetString is called on every invocation.
 */
using System.Runtime.CompilerServices;

internal static class LoggerExtensions
{
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogInformation( this Logger logger , string message )
  {
    // The table text comes before the caller's message, so message is passed as the third
    // argument.
    logger.LogMessage( LogCategories.Information , StringTable2.GetString( 936390314 ) , message ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogInformationError( this Logger logger , System.Exception exception )
  {
    // Exception-taking variants pass the table text first and the exception last.
    logger.LogProblem( LogCategories.InformationError , StringTable2.GetString( 936390232 ) , exception ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteWarning( this Logger logger )
  {
    // Methods without a caller argument log only the category and the table text.
    logger.LogProblem( LogCategories.Warning , StringTable2.GetString( 936390258 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteNotice( this Logger logger )
  {
    logger.LogProblem( LogCategories.Notice , StringTable2.GetString( 936390188 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteWarningMessage( this Logger logger , string message )
  {
    logger.LogMessage( LogCategories.WarningMessage , StringTable2.GetString( 936390617 ) , message ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogErrorDetail( this Logger logger , System.Exception exception )
  {
    logger.LogProblem( LogCategories.ErrorDetail , StringTable2.GetString( 936390537 ) , exception ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteErrorSummary( this Logger logger )
  {
    logger.LogMessage( LogCategories.ErrorSummary , StringTable2.GetString( 936390582 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteInformationSummary( this Logger logger )
  {
    logger.LogMessage( LogCategories.InformationSummary , StringTable2.GetString( 936390486 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteWarningSummary( this Logger logger )
  {
    logger.LogProblem( LogCategories.WarningSummary , StringTable2.GetString( 936390403 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogFailure( this Logger logger , System.Exception exception )
  {
    logger.LogProblem( LogCategories.Failure , StringTable2.GetString( 936390456 ) , exception ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteFailureMessage( this Logger logger , string message )
  {
    // This is the only method here that skips StringTable2: the caller's message is the sole text,
    // logged under the same Failure category that LogFailure uses.
    logger.LogProblem( LogCategories.Failure , message ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogCriticalError( this Logger logger , System.Exception exception )
  {
    // Unlike the other exception methods, this one passes the exception before the table text,
    // reversing the argument order.
    logger.LogProblem( LogCategories.CriticalError , exception , StringTable2.GetString( 936382687 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void LogCriticalDetail( this Logger logger , System.Exception exception )
  {
    logger.LogProblem( LogCategories.CriticalDetail , StringTable2.GetString( 936382710 ) , exception ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteTraceSummary( this Logger logger )
  {
    // Only this method and WriteDebugSummary go through LogVerbose. Both pass the Trace category
    // and differ only in the table key.
    logger.LogVerbose( LogCategories.Trace , StringTable2.GetString( 936382611 ) ) ;
  }
  [MethodImpl( MethodImplOptions.NoInlining ) ]
  public static void WriteDebugSummary( this Logger logger )
  {
    logger.LogVerbose( LogCategories.Trace , StringTable2.GetString( 936382646 ) ) ;
  }
}
