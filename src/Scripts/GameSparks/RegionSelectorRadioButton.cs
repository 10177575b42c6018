/*
 * Holds one public reference to a MyGameSparksUnity component and has no behaviour of its own.
 */
using UnityEngine;

namespace Milenia.GameSparks {
    public class RegionSelectorRadioButton : MonoBehaviour {
        public MyGameSparksUnity regionSettings;
    }
}
