/*
 * Drives a ladder of nine flag-collecting achievement tiers, fetched once from AchievementsManager
 * in the constructor and kept in the order added, which decides tier order.
 * DoFlagsCollectionAchievements forwards a flag count to only the first tier not yet completed and
 * then stops. Lower tiers are skipped once completed, so progress moves up the ladder one tier at
 * a time.
 */
using System.Collections.Generic;
using Milenia;
using GameSparks;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Achievements;
using UnityEngine;

namespace Achievements{
    public class CollectFlagsAchievements
    {
        List<StandardAchievement> CollectFlagsAchs = new List<StandardAchievement>();

        public CollectFlagsAchievements()
        {
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.NOVICE_FLAGS_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.APPRENTICE_FLAGS_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.EXPERT_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ARTISAN_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.MASTER_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ILLUSTRIOUS_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ZEN_MASTER_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.MYTHICAL_FLAG_COLLECTOR));
            CollectFlagsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.LEGENDARY_FLAG_COLLECTOR));
        }

        public void DoFlagsCollectionAchievements(int flagsCount)
        {
            // Calls made before the manager reports its data as loaded only log a warning, so that
            // count never reaches any tier.
            if(!AchievementsManager.Instance.achievementsLoaded)
            {
                Debug.LogWarning($"Tried to update achievement before data has been downloaded.");
                return;
            }

            for (int i = 0; i < CollectFlagsAchs.Count; i++)
            {
                StandardAchievement ach = CollectFlagsAchs[i];
                if(!ach.completed)
                {
                    // A tier behind the previous tier's step total gets that total added as an
                    // offset; with previous steps 10, progress 3 and flagsCount 1, progress 11 is
                    // sent, while progress already at 10 or more sends the count unchanged.
                    if(i > 0 && ach.progress < CollectFlagsAchs[i - 1].steps)
                    {
                        flagsCount += CollectFlagsAchs[i - 1].steps;
                    }
                    AchievementsManager.UpdateAchievementProgress(ach.ID, flagsCount);
                    // At most one tier is updated per call; when every tier is completed the loop
                    // ends with no update.
                    break;
                }
            }
        }
    }
}
