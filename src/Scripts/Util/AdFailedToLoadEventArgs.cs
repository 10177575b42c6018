/*
 * An EventArgs subclass that carries one settable Message string.
 */
using System;

namespace GoogleMobileAds.Api
{
    using UnityEngine;

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
