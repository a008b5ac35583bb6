using System.Globalization;
using DG.Tweening;
using UnityEngine.UI;

public static class Extensions
{
    /// <summary>
    /// Groups the thousands, with a hair space (U+200A) by default, or with a plain space when
    /// hairSpace is false; e.g. 1234567 gives "1 234 567".
    /// </summary>
    public static string GetThiusendString(this long value, bool hairSpace = true)
    {
        var format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberGroupSeparator = hairSpace ? "\u200A" : " ";
        return value.ToString("#,0", format);
    }

    public static string GetThiusendString(this int value, bool hairSpace = true)
    {
        return ((long)value).GetThiusendString(hairSpace);
    }

    /// <summary>
    /// Counts the text up from one number to the other in steps over the given seconds, each step
    /// written like the total: grouped thousands and the suffix.
    /// </summary>
    public static void ChangeNumberIncrease(Text text, long from, long to, float seconds, string suffix, int steps)
    {
        var sequence = DOTween.Sequence();
        for (int i = 1; i <= steps; i++)
        {
            long value = from + (to - from) * i / steps;
            sequence.AppendInterval(seconds / steps).AppendCallback(() => { text.text = value.GetThiusendString() + suffix; });
        }
    }
}
