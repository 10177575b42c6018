/*
 * Registers this component's settings as the active GameSparks settings whenever it is enabled.
 */
using GameSparks.Unity;
using UnityEngine;

namespace Milenia.GameSparks {
    public class MyGameSparksUnity : GameSparksUnity {
        private void OnEnable () {
            GameSparksSettings.SetInstance(settings);
        }
    }
}
