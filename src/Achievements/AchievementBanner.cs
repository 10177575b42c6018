/*
 * Shows a short-lived banner for one achievement. Show sets the manager's bannerEnabled flag,
 * fills the icon and ID text from the looked-up achievement, then uses the attached TweenDialog to
 * show the banner and hide it three seconds later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Achievements;

namespace Achievements
{
    public class AchievementBanner : MonoBehaviour
    {
        [SerializeField] private Image iconImage = null;
        [SerializeField] private TextMeshProUGUI achIDText = null;

        private Vector3 showPos;
        private Vector3 hidePos;
        private GoTweenChain showChain;

        public void Show(string achID)
        {
            AchievementsManager.Instance.bannerEnabled = true;

            iAchievement ach = Achievements.AchievementsManager.GetAchievement(achID);
            DisplayDetails(ach);
            
            TweenDialog td = GetComponent<TweenDialog>();
            td.ShowDialog();

            // The flag is cleared only in the hide callback, so bannerEnabled stays true for the
            // whole three-second display plus the hide tween.
            td.HideDialogDelayed(3f, () => AchievementsManager.Instance.bannerEnabled = false);
        }

        public void DisplayDetails(iAchievement ach)
        {
            iconImage.sprite = ach.icon;
            achIDText.text = ach.ID;
        }
    }
}
