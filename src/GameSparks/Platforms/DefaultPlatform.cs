/*
 * Supplies the services PlatformBase asks for: a new timer on each call, HMAC signing handed to
 * GameSparksUtil, and a web socket set up with the given callbacks.
 */
using System;
using GameSparks.Core;
using GameSparks.Platforms;

namespace GameSparks.Platforms{
	public class DefaultPlatform : PlatformBase {

		public DefaultPlatform ()
		{
		}
		
		override public IGameSparksTimer GetTimer()
		{
			return new GameSparksTimer();
		}
		
		override public string MakeHmac(string stringToHmac, string secret)
		{
			return GameSparksUtil.MakeHmac(stringToHmac, secret);
		}

		override public IGameSparksWebSocket GetSocket (string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
		{
			GameSparksWebSocket socket = new GameSparksWebSocket();
			// Initialize runs before the socket is returned, so callers receive it already wired
			// to the URL and callbacks.
			socket.Initialize(url, messageReceived, closed, opened, error);
			return socket;
		}
	}
}
