using System;

public static class StandardTimedGameManager
{
    // Time scores are kept in milliseconds: minutes and seconds, or seconds and hundredths.
    public static string TimeScoreToString(int score, bool showMinutes)
    {
        TimeSpan t = TimeSpan.FromMilliseconds(score);

        if (showMinutes)
        {
            return string.Format("{0:D2}:{1:D2}", (int)t.TotalMinutes, t.Seconds);
        }

        return string.Format("{0}.{1:D2}", (int)t.TotalSeconds, t.Milliseconds / 10);
    }
}
