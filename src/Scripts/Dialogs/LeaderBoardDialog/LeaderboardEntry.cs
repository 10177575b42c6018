/*
 * Fills one leaderboard row from a score record. Rank and score are written at once, then a
 * player-details event request fetches the display name and avatar index, and the avatar sprite is
 * loaded through PictureManager. Child text and image references are looked up by name in Awake,
 * so SetDetails has to run after Awake. The row is highlighted when its userId matches the
 * logged-in player, and it is activated only once the details response arrives.
 */
using UnityEngine;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using TMPro;
using UnityEngine.UI;
using Milenia.GameSparks;

public class LeaderboardEntry : MonoBehaviour
{
    [SerializeField]
    Image backGroundImage;
    [SerializeField]    
    Color highLightColour = Color.green;


    TextMeshProUGUI rankText;
    TextMeshProUGUI displayNameText;
    TextMeshProUGUI scoreText;

    Image avatarImage;

    void Awake()
    {
        rankText = transform.FindAnyChild<TextMeshProUGUI>("RankText");
        displayNameText = transform.FindAnyChild<TextMeshProUGUI>("DisplayNameText");
        scoreText = transform.FindAnyChild<TextMeshProUGUI>("ScoreText");
        avatarImage = transform.FindAnyChild<Image>("AvatarImage");
    }
    
    public void SetDetails(GSData scoreData, bool isTime = false, bool showMinutes = false)
    {
        // GetInt yields a nullable int, so a missing rank becomes an empty string rather than
        // throwing.
        rankText.SetText(scoreData.GetInt("rank").ToString());

        int? score = scoreData.GetInt("SCORE");
        if (!isTime)
        {            
            scoreText.SetText(score.ToString());
        }
        else
        {
            // A time score falls back to 0 when SCORE is absent.
            scoreText.SetText(StandardTimedGameManager.TimeScoreToString(score.GetValueOrDefault(), showMinutes));            
        }

        new LogEventRequest_GET_PLAYER_DETAILS().Set_ID(scoreData.GetString("userId")).Send((LogEventResponse userResponse)=>
        {
            //this check is required to prevent a null reference if this leaderboardEntry is destroyed during the request
            if (this == null) { return; }

            GSData playerData = userResponse.ScriptData.GetGSData("playerDetails");

            displayNameText.SetText(playerData.GetString("displayName"));

            if (scoreData.GetString("userId") == GameSparksManager.instance.player.userId)
            {
                backGroundImage.color = highLightColour;
            }
                
            PictureManager.GetDownloadableImage("AVATAR_" + playerData.GetInt("avatarIndex").ToString(), (Sprite spr) =>
            {
                if (avatarImage) { avatarImage.sprite = spr; }
            });

            // Activation happens only inside the response callback, so a row whose request never
            // answers keeps whatever active state it had.
            gameObject.SetActive(true);
        });
    }
}
