/*
 * Enums for error severity, resource flow direction, progression status and gender. Each has
 * Undefined as its first, and so zero, value.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    };

    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink
    };

    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    };

    public enum GAGender
    {
        Undefined,
        male,
        female
    };
}
