/*
 * Orders achievements for display: nulls first, visible before hidden, completed before incomplete
 * among visible ones, then ascending position.
 */
using System.Collections;
using System.Collections.Generic;
using Achievements;

public class AchievementComparer : IComparer<iAchievement>
{
	public int Compare (iAchievement ach1, iAchievement ach2)
	{
        if (ach1 == null)
        {
            if (ach2 == null) return 0;
            else return -1;
        }
        else
        {
            if (ach2 == null) return 1;
            else
            {
                // Hidden entries are all equal to each other, so their relative order ignores
                // completion and position.
                if (ach1.hidden || ach2.hidden)
                {
                    if (ach1.hidden && !ach2.hidden) return 1;
                    if (ach2.hidden && !ach1.hidden) return -1;
                    return 0;
                }
                else
                {
                    if (ach1.completed == ach2.completed)
                    {
                        if (ach1.position == ach2.position) return 0;
                        // Example: two visible, incomplete achievements at positions 3 and 7
                        // compare as -1, so position 3 comes first.
                        return ach1.position > ach2.position ? 1 : -1;
                    }
                    else
                    {
                        if (ach1.completed) return -1;
                        return 1;
                    }
                }
            }
        }
    }
}
