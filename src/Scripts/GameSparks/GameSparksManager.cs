/*
 * Picks which regional GameSparks settings object to activate, signs the player in, and offers
 * helpers for virtual goods, downloadable text and date conversion. Awake maps country codes to
 * the child settings objects and starts a timeout check. It then activates the development
 * settings, the region cached in PlayerPrefs, or the initial settings. When the SDK reports
 * availability, OnGameSparksAvailable logs in with stored credentials or by device. A device
 * response carrying "RegionSelector" tears down the initial settings and activates and caches the
 * settings for the player's country. HandleAuthentication creates the player, reloads virtual
 * goods and raises onConnected, and isConnected depends only on player being set.
 */
using GameSparks.Api.Responses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using GameSparks.Core;
using GameSparks.Api.Requests;
using SuperInvoke = JacobGames.SuperInvoke.SuperInvoke;
using Milenia.Localization;

namespace Milenia.GameSparks {
    public class GameSparksManager : MonoBehaviour {

        public enum ConnectionType {
            deviceConnection,
            userAccount
        }

        private static GameSparksManager _instance;
        /// <summary>
        /// Resolved by a scene search on first access and then cached; stays null while no manager
        /// exists in the scene.
        /// </summary>
        public static GameSparksManager instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<GameSparksManager>();
                }
                return _instance;
            }
        }

        [SerializeField]
        private MyGameSparksUnity initialSettings;
        [SerializeField]
        private MyGameSparksUnity devSettings;

        /// <summary>
        /// Seconds, shared by the startup timeout in Awake and the wait for a player in
        /// _downloadText.
        /// </summary>
        [SerializeField]
        private float timeOut = 20f;

        [SerializeField]
        private bool developmentMode = true;
        [SerializeField]
        private bool debugBuild = true;
        [HideInInspector]
        public GameSparksPlayer player;
        public Dictionary<string, VirtualGoodInfo> virtualGoodsDictionary;
        private bool _virtualGoodsLoaded;
        public bool virtualGoodsLoaded {
            get {
                return _virtualGoodsLoaded;
            }
        }

        /// <summary>
        /// Filled in Awake from this object's children in hierarchy order, inactive ones included.
        /// Indices 0 to 5 used below depend on that order, so reordering the children changes which
        /// settings each country gets.
        /// </summary>
        private MyGameSparksUnity[] regionSettings;
        public Sprite defaultAvatar;
        public bool isConnected {
            get {
                return player != null;
            }
        }
        /// <summary>
        /// Country code to settings. The first registration of a code wins and later ones only log
        /// a warning.
        /// </summary>
        private Dictionary<string, MyGameSparksUnity> locations = new Dictionary<string, MyGameSparksUnity>();

        public ConnectionType connectionType;

        [HideInInspector]
        public UnityEvent onConnected;
        [HideInInspector]
        public UnityEvent onDisconnected;
        [HideInInspector]
        public UnityEvent onTimedOut;
        [HideInInspector]
        public UnityEvent onAuthenticationError;

        private void Awake () {
            DontDestroyOnLoad (this);
            // EnableSettings removes and re-adds this handler, so it stays attached exactly once.
            GS.GameSparksAvailable += OnGameSparksAvailable;
            regionSettings = GetComponentsInChildren<MyGameSparksUnity> (true);
            AddRegions ("DZ\nAO\nSH\nBJ\nBW\nBF\nBI\nCM\nCV\nCF\nTD\nKM\nCG\nCD\nDJ\nEG\nGQ\nER\nET\nGA\nGM\nGH\nGN\nGW\nCI\nKE\nLS\nLR\nLY\nMG\nMW\nML\nMR\nMU\nYT\nMA\nMZ\nNA\nNE\nNG\nST\nRE\nRW\nSN\nSC\nSL\nSO\nZA\nSS\nSD\nSZ\nTZ\nTG\nTN\nUG\nZM\nZW\n", regionSettings [0]); //REGION_AFRICA
            AddRegions ("AF\nAM\nAZ\nBH\nBD\nBT\nBN\nKH\nCX\nCC\nIO\nGE\nHK\nIN\nID\nIR\nIQ\nIL\nJP\nJO\nKZ\nKW\nKG\nLA\nLB\nMO\nMY\nMV\nMN\nMM\nNP\nKP\nOM\nPK\nPS\nPH\nQA\nSA\nSG\nKR\nLK\nSY\nTW\nTJ\nTH\nTR\nTM\nAE\nUZ\nVN\nYE\n", regionSettings [1]); //REGION_ASIAPACIFIC
            AddRegion ("CN", regionSettings [2]); //REGION_CHINA
            AddRegions ("AL\nAD\nAT\nBY\nBE\nBA\nBG\nHR\nCY\nCZ\nDK\nEE\nFO\nFI\nFR\nDE\nGI\nGR\nHU\nIS\nIE\nIM\nIT\nRS\nLV\nLI\nLT\nLU\nMK\nMT\nMD\nMC\nME\nNL\nNO\nPL\nPT\nRO\nRU\nSM\nSK\nSI\nES\nSE\nCH\nUA\nGB\nVA", regionSettings [3]); //REGION_EUROPE
            AddRegions ("AS\nAU\nNZ\nCK\nTL\nFM\nFJ\nPF\nGU\nKI\nMP\nMH\nUM\nNR\nNC\nNU\nNF\nPW\nPG\nWS\nSB\nTK\nTO\nTV\nVU\nWF", regionSettings [4]); //REGION_OCEANIA
            AddRegions ("AI\nAG\nAW\nBS\nBB\nBZ\nBM\nBQ\nVG\nCA\nKY\nCR\nCU\nCW\nDM\nDO\nSV\nGL\nGD\nGP\nGT\nHT\nHN\nJM\nMQ\nMX\nPM\nMS\nKN\nNI\nPA\nPR\nSX\nLC\nVC\nTT\nTC\nUS\nVI", regionSettings [5]); //REGION_NORTH_AMERICA
            AddRegions ("AR\nBO\nBR\nCL\nCO\nEC\nFK\nGF\nGY\nPY\nPE\nSR\nUY\nVE", regionSettings [5]); //REGION_NORTH_AMERICA

            // Runs after timeOut seconds whichever settings branch below is taken; it only reports
            // if authentication has not happened by then.
            SuperInvoke.Run (() => {
                if (GS.Authenticated)
                    return;

                //Time out without connecting to GameSparks
                HUD.instance.ShowMessageDialog("Timed out connecting to data server.\n\nCheck your internet connection and restart the game.\n\nSome game functions will be unavailable without a server connection", "Message");
                onTimedOut.Invoke();

            }, timeOut);

            if (developmentMode) {
                // Passing false keeps the development settings' name out of the "CachedGSManager"
                // key, so turning development mode off does not reuse it.
                EnableSettings (devSettings, false);
                return;
            }

            // Null on first run, or when the cached name matches no child settings object.
            var gsSettings = GetCachedGSUnity ();

            if (gsSettings != null) {
                EnableSettings (gsSettings, false);
                return;
            }

            // The template itself is activated here, not a copy; its device login can reply with
            // "RegionSelector" to move the player to a regional copy.
            initialSettings.gameObject.SetActive (true);
        }

        private void OnGameSparksAvailable (bool available) {

            // Empty when nothing was saved, which selects device authentication below.
            var previousLoginDetails = PlayerPrefs.GetString ("loginDetails");

            if (available) {
                if (string.IsNullOrEmpty (previousLoginDetails)) {
                    DoDeviceAuthentication ();
                }
                else {
                    // Parses the JSON written by SaveLoginDetails.
                    var data = new GSRequestData (previousLoginDetails);
                    UserAccountLogin (data.GetString ("username"), data.GetString ("password"));
                }
            }
            else {
                // Clearing player makes isConnected false before listeners run.
                player = null;
                onDisconnected.Invoke ();
            }

        }

        public void DoDeviceAuthentication () {
            new DeviceAuthenticationRequest ()
            .Send ((response) => {
                // A response carrying this key is treated as a redirect to a regional server, not
                // as a login, so HandleAuthentication is skipped.
                if (response.ScriptData != null && response.ScriptData.ContainsKey ("RegionSelector")) {
                    DestroySettings (initialSettings, () => {
                        // Example: Country "CA" maps to regionSettings[5]; a code missing from
                        // locations gives null and falls back to index 3. EnableSettings' default
                        // saveRegionCode caches the choice for the next Awake.
                        EnableSettings (CountryCodeToGSUnity (response.ScriptData.GetString ("Country")) ?? regionSettings [3]); //REGION_EUROPE for a country in none of the regions
                    });
                    return;
                }

                HandleAuthentication (response, ConnectionType.deviceConnection);

            }, (errResponse) => {
                onAuthenticationError.Invoke ();
                Debug.Log (errResponse.JSONString);
            });
        }

        public void UserAccountLogin (string userName, string password, Action<AuthenticationResponse> callback = null) {
            new AuthenticationRequest ()
            .SetUserName (userName)
            .SetPassword (password)
            .Send ((response) => {
                // Credentials are saved only after the player instance exists, so a failed login
                // never overwrites stored details.
                instance.HandleAuthentication (response, ConnectionType.userAccount, () => {
                    SaveLoginDetails (userName, password);
                    if (callback != null)
                        callback (response);
                });

            }, (errResponse) => {
                Debug.Log (errResponse.JSONString);

                // With no callback, as in the automatic login from stored credentials, a failure
                // falls back to device login. Callers that pass a callback receive the error
                // response instead.
                if (callback == null && !string.IsNullOrEmpty (PlayerPrefs.GetString ("loginDetails"))) {
                    DoDeviceAuthentication ();
                    return;
                }

                if (callback != null)
                    callback (errResponse);
            });

        }

        public void SaveLoginDetails (string userName, string password) {
            var data = new GSRequestData ();
            data.AddString ("username", userName);
            data.AddString ("password", password);
            // Stored as one JSON string; OnGameSparksAvailable reads it back on the next
            // availability event.
            PlayerPrefs.SetString ("loginDetails", data.JSON);
        }

        public void HandleAuthentication (AuthenticationResponse response, ConnectionType type, Action callback = null) {

            // Set at once, before the asynchronous player creation completes.
            connectionType = type;

            // onConnected and the callback fire only once the player has been created, so
            // listeners always see isConnected true.
            GameSparksPlayer.CreateInstance (response, (plyr) => {
                player = plyr;

                GetVirtualGoodsList ();

                onConnected.Invoke ();
                if (callback != null)
                    callback ();
            });
        }

        private void EnableSettings (MyGameSparksUnity settings, bool saveRegionCode = true, System.Action callback = null) {

            // Instantiate appends "(Clone)" to the name; restoring it matters because
            // GetCachedGSUnity, ChangeRegion and the region dialog compare settings by name.
            var newSettings = Instantiate (settings);
            newSettings.name = settings.name;
            newSettings.gameObject.SetActive (true);

            GS.GameSparksAvailable -= OnGameSparksAvailable;
            GS.GameSparksAvailable += OnGameSparksAvailable;

            if (saveRegionCode) {
                PlayerPrefs.SetString ("CachedGSManager", newSettings.name);
                PlayerPrefs.Save ();
            }

            if (callback != null)
                callback();
        }

        private void DestroySettings (MyGameSparksUnity settings, System.Action callback = null) {
            StartCoroutine (_destroySettings (settings, callback));
        }

        /// <summary>
        /// Disconnects, waits a frame, then destroys. Destroy takes effect at the end of the frame,
        /// so the second wait lets the old settings object go before the callback activates a new
        /// one.
        /// </summary>
        private IEnumerator _destroySettings (MyGameSparksUnity settings, System.Action callback) {
            GS.Disconnect ();
            yield return null;
            Destroy (settings.gameObject);
            yield return null;
            if (callback != null)
                callback ();
        }

        private void AddRegions (string countryCodes, MyGameSparksUnity gsUnity) {
            // RemoveEmptyEntries drops the empty entry left by strings that end in "\n".
            var ccs = countryCodes.Split (new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var cc in ccs)
                AddRegion (cc, gsUnity);
        }

        private void AddRegion (string countryCode, MyGameSparksUnity gsUnity) {
            if (locations.ContainsKey (countryCode))
                Debug.LogWarning ("Dictionary already contains " + countryCode);
            else
                locations.Add (countryCode, gsUnity);
        }

        private MyGameSparksUnity CountryCodeToGSUnity (string countryCode) {
            MyGameSparksUnity value;
            // TryGetValue leaves value null for an unknown code, which callers use as "no region".
            locations.TryGetValue (countryCode, out value);
            return value;
        }

        public MyGameSparksUnity GetCachedGSUnity () {
            var gsuName = PlayerPrefs.GetString ("CachedGSManager");

            // Compares against the template children; instantiated copies carry the same names, as
            // EnableSettings restores them.
            foreach (var s in regionSettings)
                if (s.name == gsuName)
                    return s;

            return null;
        }

        public void GetVirtualGoodsList (Action callback = null) {

            // Replaced before the request, so callers see an empty dictionary until the response
            // arrives. Add throws if two goods share a ShortCode.
            virtualGoodsDictionary = new Dictionary<string, VirtualGoodInfo> ();

            new ListVirtualGoodsRequest ()
            .Send ((response) => {
                foreach (var vg in response.VirtualGoods)
                    virtualGoodsDictionary.Add (vg.ShortCode, new VirtualGoodInfo (vg));

                // virtualGoodsLoaded and the callback are set one second after the list arrives;
                // with no error handler, a failed request leaves both untouched.
                SuperInvoke.Run (() => {
                    _virtualGoodsLoaded = true;
                    if (callback != null)
                        callback ();

                }, 1f); //Need to pause for pictures to load.

            });
        }

        public VirtualGoodInfo GetVirtualGoodInfo (string shortCode) {
            VirtualGoodInfo info;
            // Returns null for an unknown short code.
            virtualGoodsDictionary.TryGetValue (shortCode, out info);
            return info;
        }

        public void GetAvatar (int? index, System.Action<Sprite> callback) {
            new GetDownloadableRequest ()
            .SetShortCode ("AVATAR_" + index.GetValueOrDefault ())
            .Send ((response) => {
            });
        }

        public void ChangeRegion (MyGameSparksUnity newRegion, System.Action callback = null) {
            // The settings object currently active in the scene; if it already has the requested
            // name, nothing happens and the callback is not called.
            var oldRegion = FindObjectOfType<MyGameSparksUnity> ();

            if (oldRegion.name == newRegion.name)
                return;

            DestroySettings (oldRegion, () => {
                EnableSettings (newRegion, true, callback);
            });
        }

        public static void DownloadText (string shortCode, System.Action<string> callback) {
            // Static entry point; the coroutine runs on the singleton so it survives scene loads.
            instance.StartCoroutine (instance._downloadText (shortCode, callback));
        }

        IEnumerator _downloadText (string shortCode, System.Action<string> callback) {

            // Polls once per frame, summing frame time, until a player exists; after timeOut
            // seconds it hands back an empty string.
            float timeOutCount = 0f;
            while (player == null) {
                yield return null;
                timeOutCount += Time.deltaTime;
                if (timeOutCount >= timeOut) {
                    if (callback != null)
                        callback (string.Empty);
                    yield break;
                }
            }

            new GetDownloadableRequest ()
            .SetShortCode (shortCode)
            .Send ((response) => {
                // The downloadable response only gives a URL; the text is fetched from it in a
                // second coroutine.
                StartCoroutine (_downloadTextFromUrl (response.Url, callback));
            }, (errResponse) => {
                Debug.Log (shortCode + " - " + errResponse.JSONString);
                callback (string.Empty);
            }, 5000);

        }

        public IEnumerator _downloadTextFromUrl (string downloadUrl, System.Action<string> callback) {
            using WWW www = new WWW (downloadUrl);
            yield return www;

            // Failures yield an empty string, the same value as an empty file.
            if (!string.IsNullOrEmpty (www.error)) {
                if (callback != null)
                    callback (string.Empty);
                yield break;
            }

            if (callback != null)
                callback (Encoding.Default.GetString (www.bytes));
        }

        /// <summary>
        /// GameSparks dates are milliseconds since 1970-01-01; null passes through. Example:
        /// 86400000 gives 1970-01-02 00:00. The result's Kind is unspecified.
        /// </summary>
        public static DateTime? GSDateValueToDateTime (long? gsDateValue) {
            if (gsDateValue == null)
                return null;

            DateTime utcStartTime = new DateTime (1970, 1, 1);
            return utcStartTime.Add (TimeSpan.FromMilliseconds ((double) gsDateValue));
        }

        public static long DateTimeToGSDateValue (DateTime date) {
            DateTime utcStartTime = new DateTime (1970, 1, 1);
            // Inverse of the method above; the cast drops fractional milliseconds, so 1970-01-01
            // 00:00:01.5005 gives 1500.
            return (long) (date - utcStartTime).TotalMilliseconds;
        }
    }
}
