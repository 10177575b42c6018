/*
 * Keeps the player's achievements and queues completion banners. On every GameSparks connection,
 * LoadAchievements clears state and requests the list, and a coroutine builds standard
 * achievements into a list for ordering and a dictionary for lookup by ID. Progress updates wait
 * on achievementsLoaded, which turns true three seconds after loading ends. Server completion
 * messages enqueue a banner, stamp today's date, and unlock the next achievement in a chain.
 * Update shows queued banners one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Milenia;
using Milenia.GameSparks;
using GameSparks;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using JacobGames.SuperInvoke;

namespace Achievements{
    
	public class AchievementsManager : Singleton<AchievementsManager>
	{
        [SerializeField] AchievementBanner banner = null;

        List<iAchievement> achievementsList = new List<iAchievement>();
        Dictionary<string, iAchievement> achievementsDict = new Dictionary<string, iAchievement>();
        Queue<string> achievementsQueue = new Queue<string>();
        
        public static int achievementsCount => Instance.achievementsList.Count;

        public bool bannerEnabled { get; set; }
        public bool achievementsLoaded { get; private set; }
        bool hasEntries => achievementsQueue.Count > 0;

		protected override void Awake ()
		{
			base.Awake ();
            ScriptMessage_ACH_COMPLETED.Listener += AchCompletedMessageHandler;            
            // These two buttons trigger a banner for a random achievement and a scrap-collection
            // update of 450.
            transform.FindAnyChild<Button>("Show Banner Button").onClick.AddListener(
                ()=> Add(achievementsList[UnityEngine.Random.Range(0, achievementsList.Count)].ID)
            );
            transform.FindAnyChild<Button>("Update Ach Button").onClick.AddListener(
                ()=> 
                {
                    new CollectScrapsAchievements().DoScrapsCollectionAchievements(450);
                }
            );
            // Reloading on each connection means a reconnect discards and rebuilds every
            // achievement object.
            GameSparksManager.instance.onConnected.AddListener(LoadAchievements);
		}

        void LoadAchievements()
        {
            // Stopping coroutines first keeps a loading pass that is still running from adding
            // into the freshly cleared collections.
            StopAllCoroutines();
            achievementsLoaded = false;
            achievementsList.Clear();
            achievementsDict.Clear();
            new LogEventRequest_LOAD_ACHIEVEMENTS().SetDurable(true).Send((GameSparks.Api.Responses.LogEventResponse result) => 
            {
                if(result.ScriptData != null)
                {
                    StartCoroutine(CreateAllAchievements(result));
                }
            });
        }

        IEnumerator CreateAllAchievements(LogEventResponse result)
        {
            var wait = new WaitForSeconds(0.15f);
            //Populate Achievements
            foreach (var pair in result.ScriptData.BaseData)
            {
                // Each top-level entry of the script data wraps its achievement under a "data"
                // key.
                GSData data = ((GSData)pair.Value).GetGSData("data");

                if(data.GetString("type") == "standard")  // Only Standard Achievements for now.
                {
                    StandardAchievement ach = StandardAchievement.Create(data, (createResult)=>{
                    });
                    // Each achievement is paced 0.15 s apart, so loading takes that long per
                    // standard entry. Dictionary.Add throws on a duplicate ID.
                    yield return wait;
                    achievementsList.Add(ach);                    
                    achievementsDict.Add(ach.ID, ach);
                }
                else Debug.LogWarning($"AchievementManager.Start: Unknown Achievement Type { data.GetString("type") }");
            }
            onAchivementsLoaded.Invoke();
            // Listeners hear about the load three seconds before progress updates are accepted.
            SuperInvoke.Run(3f, ()=> achievementsLoaded = true);
        }

        void Update()
        {
            // At most one banner is dequeued per frame, and none while a banner is enabled or
            // before loading ends.
            if(!achievementsLoaded || !hasEntries || bannerEnabled) return;
            
            string achID = achievementsQueue.Dequeue();
            banner.Show(achID);
        }

        void AchCompletedMessageHandler(ScriptMessage_ACH_COMPLETED message)
        {
            string achID = message.Data.GetString("achievementID");
            Debug.Log("Achievement completed: " + achID);
            Add(achID);
            ///////////////////////////// Set date of achievement completion.
            GetAchievement(achID).dateCompleted = GameSparksManager.DateTimeToGSDateValue(DateTime.Today);

            ///////////////////////////// Unhide next achievement if exists
            string nextAch = GetAchievement(achID).nextAchID;
            // For a sequence, the next achievement starts with the completed one's step count. A
            // missing isSequence compares as false and gives 0.
            int nextAchProgress = message.Data.GetInt("isSequence") > 0 ? GetAchievement(achID).steps : 0;
            if(!string.IsNullOrEmpty(nextAch))
            {
                new LogEventRequest_UPDATE_ACH_PROGRESS()
                .Set_ACH_ID(nextAch)
                .Set_PROGRESS(nextAchProgress)
                .SetDurable(true)
                .Send((LogEventResponse updateResult)=>{
                    if(updateResult.HasErrors) { Debug.LogWarning(updateResult.JSONString); return; }
                    // The local copy is unhidden only after the server accepts the update.
                    GetAchievement(nextAch).hidden = false;
                    GetAchievement(nextAch).progress = nextAchProgress;
                    Debug.Log($"Unhidden next achievement: { updateResult.JSONString }");
                });
            }
        }

        public IEnumerator SafeUpdateAchievementProgress(string ID, int amount, Action callback = null, bool setAsTotal = false)
        {
            var wait = new WaitForSeconds(0.1f);
            while(!Singleton<AchievementsManager>.Instance.achievementsLoaded) yield return wait;
            UpdateAchievementProgress(ID, amount, callback, setAsTotal);
        }
        
        public static void UpdateAchievementProgress(string ID, int amount, Action callback = null, bool setAsTotal = false)
        {
            if(!Singleton<AchievementsManager>.Instance.achievementsLoaded)
            {
                Debug.LogWarning($"Tried to update achievement before data has been downloaded.");
                return;
            }
            if(ID == AchIDs.AD_FREE)
            {
                AdManager.adsDisabled = true;
            }

            // setAsTotal is sent as 0 or 1, letting the server treat amount as a replacement
            // rather than an increment.
            new LogEventRequest_UPDATE_ACH_PROGRESS().Set_ACH_ID(ID)
            .Set_PROGRESS(amount)
            .Set_SET_AS_TOTAL(Convert.ToInt16(setAsTotal))
            .SetDurable(true)
            .Send((LogEventResponse result)=>
            {
                Debug.Log(result.ScriptData.JSON);
                GSData data = result.ScriptData.GetGSData("Achievement").GetGSData("data");

                // The local entry takes the server's progress, with null read as 0. An ID missing
                // from the dictionary throws KeyNotFoundException.
                Instance.achievementsDict[ID].progress = data.GetInt("progress").GetValueOrDefault();
                Instance.achievementsDict[ID].dateCompleted = data.GetLong("dateCompleted");
                if(callback != null) callback();

            },(LogEventResponse errResult)=>{
                Debug.LogWarning($"UpdateAchievementProgress: " + errResult.JSONString);
                // The callback runs on both success and error, so callers always continue.
                if(callback != null) callback();
            });
        }

        public static iAchievement GetAchievement(string achID)
        {
            return Instance.achievementsDict[achID];
        }

        public static iAchievement GetAchievement(int index)
        {
            // Indices refer to the list's current order, which SortAchievements changes.
            return Instance.achievementsList[index];
        }

        public static void Add(string achID)
        {
            Instance.achievementsQueue.Enqueue(achID);
        }

        public static void SortAchievements()
        {
            Instance.achievementsList.Sort(new AchievementComparer());
        }

        public void GenerateAchIDsClass()
        {
            new LogEventRequest_GET_ACHIEVEMENTS_METADATA().Set_ACH_ID(string.Empty).Send((LogEventResponse result)=>{
                GenerateClass(result.ScriptData.GetGSDataList("Achievements"));
            }, (LogEventResponse errResult)=>{
                Debug.Log(errResult.JSONString);
            });
        }

        void GenerateClass(List<GSData> metaDataList)
        {
            StringBuilder metaData = new StringBuilder();

            metaData.AppendLine("public class AchIDs")
            .AppendLine("{");

            foreach (var achData in metaDataList)
            {
                metaData.Append("    public const string ");
                // Example: an achID "ad free" yields the line: public const string AD_FREE = "ad
                // free";
                metaData.Append(achData.GetString("achID").Replace(" ", "_").ToUpper());
                metaData.Append(" = ").Append('"').Append(achData.GetString("achID")).Append('"');
                metaData.AppendLine(";");
            }

            metaData.Append("}");
            // The generated class is only logged, for copying into source.
            Debug.Log(metaData.ToString());
        }

        //////////////////////////// EVENTS ////////////////////////////
        public static UnityEvent onAchivementsLoaded = new UnityEvent();
    }
}
