/// <summary>
/// Delegate signature for handlers taking one metrica config argument and returning nothing.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
