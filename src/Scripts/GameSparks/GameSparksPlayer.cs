/*
 * Holds the signed-in player's profile as one static instance built from an authentication
 * response. CreateInstance copies the token, ids and profile fields out of the response. It then
 * requests the avatar image and hands the instance to the callback only once that sprite arrives.
 * The display-name and avatar-index setters send a log event first and change the local value only
 * in the success handler, while SetUserNameLocalValue changes the local copy alone.
 * DestroyInstance drops the static reference.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Milenia.GameSparks {
    public class GameSparksPlayer {

        private static GameSparksPlayer _instance;
        public static GameSparksPlayer instance {
            get {
                return _instance;
            }
        }

        [SerializeField]
        private string _authToken;
        public string authToken {
            get {
                return _authToken;
            }
            private set {
                _authToken = value;
            }
        }

        [SerializeField]
        private string _displayName;
        public string displayName {
            get {
                return _displayName;
            }
            private set {
                _displayName = value;
            }
        }
        /// <summary>
        /// The local displayName stays unchanged until the server confirms; on error the response
        /// JSON is only logged.
        /// </summary>
        public void SetDisplayName (string newName) {
            new LogEventRequest_SET_DISPLAY_NAME ()
            .Set_DISPLAY_NAME (newName).Send ((response) => {
                displayName = newName;
            }, (errResponse) => {
                Debug.Log (errResponse.JSONString);

            });
        }

        [SerializeField]
        private bool _newPlayer;
        public bool newPlayer {
            get {
                return _newPlayer;
            }
            private set {
                _newPlayer = value;
            }
        }

        [SerializeField]
        private string _userId;
        public string userId {
            get {
                return _userId;
            }
            private set {
                _userId = value;
            }
        }

        [SerializeField]
        private string _userName;
        public string userName {
            get {
                return _userName;
            }
            private set {
                _userName = value;
            }
        }
        /// <summary>
        /// Updates only the in-memory value; nothing is sent to the server.
        /// </summary>
        public void SetUserNameLocalValue (string name) {
            userName = name;
        }

        private int _avatarIndex;
        public int avatarIndex {
            get {
                return _avatarIndex;
            }
        }
        /// <summary>
        /// Same pattern as SetDisplayName: _avatarIndex changes only in the success callback, and
        /// the sprite in playerAvatar is left as it was.
        /// </summary>
        public void SetAvatarIndex (int index) {
            new LogEventRequest_UPDATE_AVATAR_INDEX ()
            .Set_INDEX (index).Send ((response) => {
                _avatarIndex = index;
            }, (errResponse) => {
                Debug.Log (errResponse.JSONString);

            });
        }

        private Sprite _playerAvatar;
        public Sprite playerAvatar {
            get {
                return _playerAvatar;
            }
            set {
                _playerAvatar = value;
            }
        }
        private int _avatarCount;
        public int avatarCount {
            get {
                return _avatarCount;
            }
        }

        /// <summary>
        /// _instance is assigned before the avatar download starts, so instance is already
        /// non-null, with playerAvatar still null, before the callback runs.
        /// </summary>
        public static void CreateInstance (AuthenticationResponse playerData, Action<GameSparksPlayer> callback) {
            var playerDetails = playerData.ScriptData.GetGSData ("playerDetails");
            _instance = new GameSparksPlayer ();
            instance.authToken = playerData.AuthToken;
            instance.displayName = playerDetails.GetString ("displayName");
            // NewPlayer is nullable, and a missing value reads as false.
            instance.newPlayer = playerData.NewPlayer.GetValueOrDefault ();
            instance.userId = playerData.UserId;
            instance.userName = playerDetails.GetString ("userName");
            // A missing avatarIndex or avatarCount becomes 0, so a profile without an index loads
            // "AVATAR_0", while index 3 loads "AVATAR_3".
            instance._avatarIndex = playerDetails.GetInt ("avatarIndex").GetValueOrDefault ();
            instance._avatarCount = playerDetails.GetInt ("avatarCount").GetValueOrDefault ();

            Milenia.GameSparks.PictureManager.GetDownloadableImage ("AVATAR_" + instance.avatarIndex, (spr) => {
                instance.playerAvatar = spr;
                callback (instance);
            });
        }

        /// <summary>
        /// Only clears the static reference; objects already handed out keep their data.
        /// </summary>
        public static void DestroyInstance () {
            _instance = null;
        }
    }
}
