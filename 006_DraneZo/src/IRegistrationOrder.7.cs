#nullable disable

/// <summary>
/// Provides means of defining logic to resolve conflicting registration types. This also provides approach to registration at runtime
/// </summary>
internal interface IRegistrationOrder<T0>
{
  /// <summary>
  /// Specified that the current registration should be inserted instead of the registered type <typeparam name="TRegistrationType"></typeparam>
  /// </summary>
  /// <typeparam name="TRegistrationType">Type to be replaced</typeparam>
  void InsteadOf<TRegistrationType>() where TRegistrationType : T0;

  /// <summary>
  /// Specified that the current registration should be inserted before the registered type <typeparam name="TRegistrationType"></typeparam>
  /// </summary>
  /// <typeparam name="TRegistrationType">Registered type</typeparam>
  void Before<TRegistrationType>() where TRegistrationType : T0;

  /// <summary>
  /// Specified that the current registration should be inserted after the registered type <typeparam name="TRegistrationType"></typeparam>
  /// </summary>
  /// <typeparam name="TRegistrationType">Registered type</typeparam>
  void After<TRegistrationType>() where TRegistrationType : T0;

  /// <summary>
  /// Specified that the current registration should be inserted on top
  /// </summary>
  void OnTop();

  /// <summary>
  /// Specified that the current registration should be inserted at the end
  /// </summary>
  void OnBottom();
}
