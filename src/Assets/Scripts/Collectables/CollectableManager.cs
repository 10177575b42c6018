/*
 * Singleton holding the player's collectables as a GSData map from name to qty and date. The map
 * is fetched from GameSparks or, when offline or on error, from a PlayerPrefs cache. DoAward
 * raises two persisted chance counters by random amounts, using increments set through
 * SetAwardChances. Reaching 100 on the top counter grants a random collectable; otherwise reaching
 * 100 on the consolation counter grants scraps or dye, scaled by collection size. Costs and bonus
 * percentages are derived from each collectable's qty. Until SetAwardChances is called the
 * increments stay zero, so DoAward never grants anything.
 */
using System;
using System.Collections.Generic;
using Milenia.GameSparks;
using Milenia.Localization;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using TMPro;
using UnityEngine;

public class CollectableManager : MonoBehaviour {

	public static CollectableManager instance;

	[SerializeField]
	TMP_SpriteAsset collectableSpriteAsset;

    private GSData collectablesData;

    /// <summary>
    /// Bonus percent earned per copy owned, e.g. qty 3 gives 75%.
    /// </summary>
    private int baseBonusPointsValue = 25;
    private int scrapsCostMultiplier = 350;
    private int dyeCostMultiplier = 2;

    //Chances need to be persistent so the user doesn't 'save scum' awards
    static int topWinChance = 0;
	static int consolationWinChance = 0;

    private int minScraps;
    private int maxScraps;
    private int minDye;
    private int maxDye;

    private int topWinChanceInc;
    private int consolationWinChanceInc;

    /// <summary>
    /// A collectable that isn't owned keeps qty 0 and a null date.
    /// </summary>
    public class Collectable
    {
        public string name;
        public int qty;
        public DateTime? dateCollected;

        public Collectable(string name)
        {
            this.name = name;
        }

        public Collectable(string name, GSData info)
        {
            this.name = name;
            if (info == null) return;
            qty = info.GetInt("qty").Value;
            // Treats "date" as milliseconds added to the Unix epoch.
            dateCollected = DateTime.Parse("1/1/1970 00:00:00").AddMilliseconds(info.GetNumber("date").Value);
        }
    }

    public class Award
    {
        public string collectableName;
        public int scrapsCount;
        public int dyeCount;

        /// <summary>
        /// True when DoAward granted nothing this time.
        /// </summary>
        public bool isEmpty
        {
            get
            {
                return String.IsNullOrEmpty(collectableName) && scrapsCount == 0 && dyeCount == 0;
            }
        }
    }

    public virtual GSData GetCollectablesData()
    {
        // The "_id" key is removed from the stored data itself, not from a copy, before it is
        // returned.
        if(collectablesData.BaseData.ContainsKey("_id"))
            collectablesData.BaseData.Remove("_id");
        return collectablesData;
    }

    public virtual int GetCollectableBonusPercent(string name)
    {
        return GetCollectableBonusPercent(GetCollectable(name));
    }

    public virtual int GetCollectableBonusPercent(Collectable collectable)
    {
        // E.g. qty 2 gives 50.
        return baseBonusPointsValue * collectable.qty;
    }

    public virtual CollectableCost GetCollectableCost(string name)
    {
        return GetCollectableCost(GetCollectable(name));
    }

    public virtual CollectableCost GetCollectableCost(Collectable collectable)
    {
        // Cost grows with qty, plus a further qty/4 share of the base. E.g. qty 0 costs 350 scraps
        // and 2 dye; qty 2 gives base 1050 + 525 = 1575 scraps and base 6 + 3 = 9 dye.
        CollectableCost cost = CollectableCost.empty;

        int qty = collectable.qty;
        int baseCost = scrapsCostMultiplier * (qty + 1);
        float increaseCost = baseCost * (qty / 4f);
        cost.scraps = baseCost + (int) increaseCost;

        baseCost = dyeCostMultiplier * (qty + 1);
        increaseCost = baseCost * (qty / 4f);
        cost.dye = baseCost + (int) increaseCost;

        return cost;
    }

	protected virtual void Awake () {

		// A second manager, e.g. from reloading the scene, destroys itself, so the first one
		// survives through DontDestroyOnLoad.
		if(instance != null) {
			DestroyImmediate(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this);

		LoadChances();

		DownloadCollection(null);
	}

	public void DownloadCollection (Action callback)
	{
        // Offline: reads the cached JSON, and "{}" on first run gives an empty collection.
        if(!GameSparksManager.instance.isConnected)
        {
            collectablesData = new GSData(new GSRequestData(PlayerPrefs.GetString("colData", "{}")));
            if(callback != null)
               callback.Invoke();
        }
        else
        {
            new LogEventRequest_GET_COLLECTABLES().Send((response) =>            
            {
                collectablesData = response.ScriptData.GetGSData("collectables");
                if(collectablesData == null)
                    collectablesData = new GSData();

                // Caches the server copy so later offline or failed loads can use it.
                PlayerPrefs.SetString("colData", collectablesData.JSON);
                PlayerPrefs.Save();

                if(callback != null)
                    callback.Invoke();

            }, (errResponse) =>
            {
                Debug.Log(errResponse.JSONString);

                collectablesData = new GSData(new GSRequestData(PlayerPrefs.GetString("colData", "{}")));
                if(callback != null)
                    callback.Invoke();

            }, 5000);
        }
	}

	public Award DoAward()
	{
        Debug.Log("Do Award");
		Award award = new Award();

        // Integer Random.Range excludes its max, so an increment of 20 adds 10 to 19 per call.
        topWinChance += UnityEngine.Random.Range(topWinChanceInc / 2, topWinChanceInc);
        consolationWinChance += UnityEngine.Random.Range(consolationWinChanceInc / 2, consolationWinChanceInc);

		// The top prize is checked first and resets both counters, so one call never grants both
		// prizes.
		if(topWinChance >= 100) {
			string collected = TextureBuilder.GetRandomPicture().name;
            new LogEventRequest_ADD_COLLECTABLE().SetDurable(true).Set_NAME(collected).Send((response) =>
            {
                // The local data isn't refreshed here, so the new total is posted as current total
                // + 1.
                CollectableManager.instance.PostFlagsCount(CollectableManager.instance.GetCollectedTotal() + 1);
                new Achievements.CollectFlagsAchievements().DoFlagsCollectionAchievements(1);
                Debug.Log(response.JSONString);
            }, (errResponse) => { Debug.Log(errResponse.JSONString); });
			award.collectableName = collected;
            topWinChance = 0;
            consolationWinChance = 0;
		} else if(consolationWinChance >= 100){
			// Range(0, 100) yields 0 to 99, so values above 49 give scraps half the time.
			if(UnityEngine.Random.Range(0, 100) > 49) {
				DoScrapsAward(award);
			} else {
				DoDyeAward(award);
			}
            consolationWinChance = 0;
		}
		// Saved on every call, including calls that grant nothing.
		SaveChances();
		return award;
	}

	void DoScrapsAward(Award award)
	{
		int scraps = GetAdjustedScrapsQty(minScraps, maxScraps);

        new LogEventRequest_ADD_CURRENCY().SetDurable(true).Set_CURRENCY_REF(1).Set_AMOUNT(scraps).Send((response) =>
		{
			new Achievements.CollectScrapsAchievements().DoScrapsCollectionAchievements(scraps);
		});

		award.scrapsCount = scraps;
	}

	public static int GetAdjustedScrapsQty(float min, float max)
	{
		//Number of collectables awarded should linearly increase as the player builds their collection

		float multiplier = 1f + 20f * (instance.GetCollectedTotal() / (TextureBuilder.numTiles * 40f));
		int dMin = (int) (min * multiplier);
		int dMax = (int) (max * multiplier);

		// +1 makes dMax reachable, since the int max is exclusive.
		return UnityEngine.Random.Range(dMin, dMax + 1);
	}

	void DoDyeAward(Award award)
	{
		int dye = GetAdjustedDyeQty(minDye, maxDye);

        new LogEventRequest_ADD_CURRENCY().SetDurable(true).Set_CURRENCY_REF(2).Set_AMOUNT(dye).Send((response) =>
		{
            Debug.LogWarning("Do dye collection achievements");
		});

		award.dyeCount = dye;
	}

	public static int GetAdjustedDyeQty(float min, float max)
	{
		//Number of collectables awarded should linearly increase as the player builds their collection

		float multiplier = 1f + 20f * (instance.GetCollectedTotal() / (TextureBuilder.numTiles * 40f));
		int dMin = (int) (min * multiplier);
		int dMax = (int) (max * multiplier);

		return UnityEngine.Random.Range(dMin, dMax + 1);
	}

	public void PostFlagsCount(int count)
	{
        // Posts the count under a fixed mode and under a weekly mode keyed by week number and
        // year.
        new LogEventRequest_POST_SCORE().Set_GAME_MODE("FlagsCount").Set_GAME_MODE_WEEKLY(string.Format("FlagsCount_Week_{0}_Year_{1}", DateTimeExtensions.WeekOfYear(DateTime.Today), DateTime.Today.Year)).Set_SCORE(count).Send((flagsResponse) =>
		{
		});
	}

	void SaveChances()
	{
		PlayerPrefs.SetInt("tWin", topWinChance);
		PlayerPrefs.SetInt("cWin", consolationWinChance);
		PlayerPrefs.Save();
	}

	void LoadChances()
	{
		// Both default to 0 on first run.
		topWinChance = PlayerPrefs.GetInt("tWin");
		consolationWinChance = PlayerPrefs.GetInt("cWin");
	}

    /// <summary>
    /// Counts distinct names owned, unlike GetCollectedTotal, which sums quantities.
    /// </summary>
    public int GetUniqueCollectedTotal()
    {
        int collectedTotal = 0;

        foreach (KeyValuePair<string, object> item in collectablesData.BaseData)
            if(isCollected(item.Key))
                collectedTotal++;

        return collectedTotal;
    }

	public int GetCollectedTotal()
	{
		int collectedTotal = 0;

		foreach(KeyValuePair<string, object> item in collectablesData.BaseData)
			collectedTotal += GetCollectable(item.Key).qty;

		return collectedTotal;
	}

	public bool isCollected(string name)
	{
		// Presence of the key alone counts as collected, whatever its qty.
		return collectablesData.ContainsKey(name);
	}

    public Collectable GetCollectable(string name)
    {
        // Builds a new object on each call, so changing it does not alter collectablesData.
        if(!isCollected(name)) return new Collectable(name);
        return new Collectable(name, collectablesData.GetGSData(name));
    }

    public void SetAwardChances(int consolationChanceInc, int winChanceInc, int minScraps = 75, int maxScraps = 200, int minDye = 2, int maxDye = 8)
    {
        consolationWinChanceInc = consolationChanceInc;
        topWinChanceInc = winChanceInc;

        this.minScraps = minScraps;
        this.maxScraps = maxScraps;

        this.minDye = minDye;
        this.maxDye = maxDye;
    }

	public int GetBonusAmount (int originalScore, Collectable collectable) {

		// E.g. with 50 copies owned the multiplier is 1.5; a 1000 score with a 50% collectable
		// gives 1000 * 0.5 * 1.5 = 750.
		float multiplier = (float) GetCollectedTotal() / 100f + 1;
		return (int) (originalScore * ((float) GetCollectableBonusPercent(collectable) / 100f) * multiplier);
	}

	public void LoadSpriteAssetTexture(string fileName)
	{
		// Loads the sheet from the Resources "Flags128" folder and points the material at it, so
		// TMP sprites render the new picture.
		collectableSpriteAsset.spriteSheet = Resources.Load<Texture>(string.Format("Flags128/{0}", fileName));
		collectableSpriteAsset.material.SetTexture(ShaderUtilities.ID_MainTex, collectableSpriteAsset.spriteSheet);
	}

	public void SetSpriteAssetTexture(string fileName)
	{
		// Same swap as LoadSpriteAssetTexture, but the picture comes from TextureBuilder.
		collectableSpriteAsset.spriteSheet = TextureBuilder.GetPicture(fileName);
		collectableSpriteAsset.material.SetTexture(ShaderUtilities.ID_MainTex, collectableSpriteAsset.spriteSheet);
	}
}
