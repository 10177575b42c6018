/*
 * String constants naming each achievement, passed to AchievementsManager.GetAchievement by the
 * flag and scrap collector classes to fetch their tiers.
 */
using UnityEngine;

namespace Achievements{
    public class AchIDs
    {
        /// <summary>
        /// Values act as lookup keys, so spelling must match exactly; note the mix of "Flags" and
        /// "Flag" across tiers.
        /// </summary>
        public const string NOVICE_FLAGS_COLLECTOR = "Novice Flags Collector";
        public const string APPRENTICE_FLAGS_COLLECTOR = "Apprentice Flags Collector";
        public const string EXPERT_FLAG_COLLECTOR = "Expert Flag Collector";
        public const string ARTISAN_FLAG_COLLECTOR = "Artisan Flag Collector";
        public const string MASTER_FLAG_COLLECTOR = "Master Flag Collector";
        public const string ILLUSTRIOUS_FLAG_COLLECTOR = "Illustrious Flag Collector";
        public const string ZEN_MASTER_FLAG_COLLECTOR = "Zen Master Flag Collector";
        /// <summary>
        /// Legendary is declared before Mythical here, but the collectors add Mythical first; tier
        /// order comes from those lists, not from declaration order.
        /// </summary>
        public const string LEGENDARY_FLAG_COLLECTOR = "Legendary Flag Collector";
        public const string MYTHICAL_FLAG_COLLECTOR = "Mythical Flag Collector";
        public const string NOVICE_SCRAPS_COLLECTOR = "Novice Scraps Collector";
        public const string APPRENTICE_SCRAPS_COLLECTOR = "Apprentice Scraps Collector";
        public const string EXPERT_SCRAPS_COLLECTOR = "Expert Scraps Collector";
        public const string ARTISAN_SCRAPS_COLLECTOR = "Artisan Scraps Collector";
        public const string MASTER_SCRAPS_COLLECTOR = "Master Scraps Collector";
        public const string ILLUSTRIOUS_SCRAPS_COLLECTOR = "Illustrious Scraps Collector";
        public const string ZEN_MASTER_SCRAPS_COLLECTOR = "Zen Master Scraps Collector";
        public const string LEGENDARY_SCRAPS_COLLECTOR = "Legendary Scraps Collector";
        public const string MYTHICAL_SCRAPS_COLLECTOR = "Mythical Scraps Collector";
        public const string AD_FREE = "Ad Free";
    }
}
