// Stand-in for the analytics plug-in's configuration type, which the game's ConfigUpdateHandler
// delegate names; nothing in the game reads its members.
public struct YandexAppMetricaConfig
{
}
