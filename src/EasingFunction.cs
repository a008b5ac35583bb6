/// <summary>
/// Easing curves: value runs from 0 to 1 and the result from start to end.
/// </summary>
public static class EasingFunction
{
    public static float EaseInQuad(float start, float end, float value)
    {
        end -= start;
        return end * value * value + start;
    }
}
