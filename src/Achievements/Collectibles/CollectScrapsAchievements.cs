/*
 * Same tier ladder as the flag collector but for scraps: nine scrap achievements are cached in
 * constructor order, and DoScrapsCollectionAchievements updates just the lowest incomplete one.
 * Updates are ignored, with a warning, until AchievementsManager says achievement data has been
 * loaded.
 */
using System.Collections.Generic;
using Milenia;
using GameSparks;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace Achievements{
    public class CollectScrapsAchievements
    {
        List<StandardAchievement> CollectScrapsAchs = new List<StandardAchievement>();

        public CollectScrapsAchievements()
        {
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.NOVICE_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.APPRENTICE_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.EXPERT_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ARTISAN_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.MASTER_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ILLUSTRIOUS_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.ZEN_MASTER_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.MYTHICAL_SCRAPS_COLLECTOR));
            CollectScrapsAchs.Add((StandardAchievement)AchievementsManager.GetAchievement(AchIDs.LEGENDARY_SCRAPS_COLLECTOR));
        }

        public void DoScrapsCollectionAchievements(int scrapsCount)
        {
            if(!AchievementsManager.Instance.achievementsLoaded)
            {
                Debug.LogWarning($"Tried to update achievement before data has been downloaded.");
                return;
            }

            for (int i = 0; i < CollectScrapsAchs.Count; i++)
            {
                StandardAchievement ach = CollectScrapsAchs[i];
                if(!ach.completed)
                {
                    // For tiers after the first, progress below the previous tier's steps means
                    // the previous steps are added; e.g. previous steps 50, progress 0,
                    // scrapsCount 2 sends 52. The first tier always receives the raw count.
                    if(i > 0 && ach.progress < CollectScrapsAchs[i - 1].steps)
                    {
                        scrapsCount += CollectScrapsAchs[i - 1].steps;
                    }
                    AchievementsManager.UpdateAchievementProgress(ach.ID, scrapsCount);
                    // Stopping here keeps higher tiers untouched until the current one completes.
                    break;
                }
            }
        }
    }
}
