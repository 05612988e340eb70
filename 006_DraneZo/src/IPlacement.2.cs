/// <summary>
/// Places an entry instead of, before or after a given subtype of T, or at the top or the bottom.
/// </summary>
internal interface IPlacement<T>{void InsteadOf<TRegistrationType>()where TRegistrationType:T;void Before<TRegistrationType>()where TRegistrationType:T;void After<TRegistrationType>()where TRegistrationType:T;void OnTop();void OnBottom();}
