/// <summary>
/// Builds and raises the program's exceptions so that callers can report an error in one call.
/// Apart from CreateDiagnostic and CreateWarning, which return a Diagnostic, every method ends by
/// throwing. CoreException variants take their ErrorScope from the OperationContext scopes. Several
/// of them attach ErrorDetails from the top of the runtime call stack.
/// </summary>
internal static class ThrowHelper {
  public static void ThrowOperationError(OperationContext context,string message) {
    throw new CoreException(context.GetScopes().GetOperationScope(),message);
  }
  /// <summary>
  /// Like ThrowOperationError, but attaches the given details instead of leaving them unset.
  /// </summary>
  public static void ThrowOperationErrorWithDetails(OperationContext context,string message,ErrorDetails details) {
    throw new CoreException(context.GetScopes().GetOperationScope(),message).WithDetails(details);
  }
  public static void ThrowArgument(string message) {
    throw new System.ArgumentException(
                                                               message);
  }
  public static void ThrowArgumentWithParam(string message,string paramName) {
    throw new System.ArgumentException(
                                                       message,paramName);
  }
  /// <summary>
  /// A null source or a null color gives a null message. Otherwise the color's text flows through
  /// ThrowWithSuffix into ThrowWithContext.
  /// </summary>
  public static void ThrowForSource(OperationContext context,IColorValue source) {
    ThrowWithSuffix(context,(source?.GetColor() !=  null ? source.GetColor().ToString() : null));
  }
  public static void ThrowWithSuffix(OperationContext context,string text) {
    // The resource string is appended only to non-null text, so a null message stays null instead
    // of becoming the suffix alone.
    ThrowWithContext(context,(text != null ? text + ResourceStrings.GetString(8750910)  : null));
  }
  public static void ThrowWithContext(OperationContext context,string message) {
    // Details come from the obdera-stack entry. With an empty stack, default details are used.
    throw new CoreException(context.GetScopes().GetContextScope(),message).WithDetails(
                                                                               context.GetRuntime().GetCallStack().GetTop() != null ? context.GetRuntime().GetCallStack().GetTop().Details : default(ErrorDetails));
  }
  public static void ThrowLocatorError(string message,Locator locator) {
    throw new LocatorException(message,locator);
  }
  /// <summary>
  /// Same as ThrowWithContext, but in the name scope.
  /// </summary>
  public static void ThrowNamedError(OperationContext context,string text) {
    throw new CoreException(context.GetScopes().GetNameScope(),text).WithDetails(
                                                                                 context.GetRuntime().GetCallStack().GetTop() != null ? context.GetRuntime().GetCallStack().GetTop().Details : default(ErrorDetails));
  }
  /// <summary>
  /// Same call-stack details, but in the type scope.
  /// </summary>
  public static void ThrowTypedError(OperationContext context,string message) {
    throw new CoreException(context.GetScopes().GetTypeScope(),message).WithDetails(
                                                                               context.GetRuntime().GetCallStack().GetTop() != null ? context.GetRuntime().GetCallStack().GetTop().Details : default(ErrorDetails));
  }
  /// <summary>
  /// Returns instead of throwing, so the caller decides whether to report the diagnostic or raise
  /// it.
  /// </summary>
  public static Diagnostic CreateDiagnostic(OperationContext context,string message) {
    return new Diagnostic(context.GetScopes().GetDiagnosticScope(),message);
  }
  /// <summary>
  /// Unlike CreateDiagnostic, this uses the type scope.
  /// </summary>
  public static Diagnostic CreateWarning(OperationContext context,string message) {
    return new Diagnostic(context.GetScopes().GetTypeScope(),message);
  }
  public static void ThrowNotImplemented(string message) {
    throw new System.NotImplementedException(message);
  }
  public static void ThrowOutOfRange(string paramName,string message) {
    throw new System.ArgumentOutOfRangeException(paramName,message);
  }
  public static void ThrowTimeout() {
    throw new System.TimeoutException();
  }
  public static void ThrowEmpty() {
    throw new EmptyException();
  }
  public static void ThrowOutOfRangeDefault() {
    throw new System.ArgumentOutOfRangeException();
  }
  public static void ThrowNotSupported(string message) {
    throw new System.NotSupportedException(message);
  }
  public static void ThrowInvalidOperation(string message,System.Exception innerException) {
    throw new System.InvalidOperationException(message,innerException);
  }
  public static void ThrowWrapped(IColor color) {
    throw new WrappedException(color);
  }
  public static void ThrowRunError(IColorSpace colorSpace,IColor color,ArgumentInfo argument) {
    // The exception is built from the color, and the colorSpace and the argument's details are
    // attached as its source.
    throw new CoreException(color).WithSource(colorSpace,argument.GetDetails(),false);
  }
  public static void ThrowRunErrorWithDetails(IColorSpace colorSpace,IColor color,ErrorDetails details) {
    throw new CoreException(color).WithSource(colorSpace,details,false);
  }
  public static void ThrowScopeError(ErrorScope scope,string message) {
    throw new CoreException(scope,message);
  }
  public static void ThrowTokenError(Token token) {
    throw new TokenException(token,token.GetValue().ToString());
  }
  public static void ThrowArgumentNull(string paramName) {
    throw new System.ArgumentNullException(paramName);
  }
  public static void RethrowUnsupported(IColorSpace colorSpace,System.NotSupportedException exception) {
    // The inner exception, when present, is the one filtered and rethrown, so a
    // NotSupportedException that wraps another exception yields the wrapped one.
    var actual = exception.InnerException ?? exception;
    // When the colorSpace's unsupported filter accepts the exception, it becomes a CoreException
    // in the run scope that carries only its message.
    if (colorSpace.GetSettings().GetErrorHandling().GetUnsupportedFilter().Invoke(actual)) {
      ThrowRunContextError(colorSpace,actual.Message);
    }
    // Otherwise the exception is rethrown through ExceptionDispatchInfo, which keeps its original
    // stack trace.
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(actual).Throw();
  }
  /// <summary>
  /// Reaches the run scope through the colorSpace's operation context.
  /// </summary>
  internal static void ThrowRunContextError(IColorSpace colorSpace,string message) {
    throw new CoreException(colorSpace.GetOperationContext().GetScopes().GetRunScope(),message);
  }
  public static void ThrowPlatformNotSupported(string message) {
    throw new System.PlatformNotSupportedException(message);
  }
  public static void ThrowCommand(string message) {
    throw new CommandException(message);
  }
  public static void ThrowFallback() {
    throw new FallbackException();
  }
  public static void ThrowPropertyError(string message,string propertyName,string propertyValue,string typeName) {
    throw new PropertyException(message,propertyName,propertyValue,typeName);
  }
}
