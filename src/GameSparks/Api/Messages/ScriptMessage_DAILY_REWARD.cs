using System;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Messages{
	public class ScriptMessage_DAILY_REWARD : ScriptMessage
	{
		public ScriptMessage_DAILY_REWARD(GSData data) : base(data){}
		public static Action<ScriptMessage_DAILY_REWARD> Listener;
		
		/// <summary>
		/// Runs once, on this type's first use; until then no handler is registered for this key.
		/// </summary>
		static ScriptMessage_DAILY_REWARD()
		{
			GSMessage.handlers.Add(".ScriptMessage_DAILY_REWARD", Create);
		}
		
		static ScriptMessage_DAILY_REWARD Create(GSData data)
		{
			ScriptMessage_DAILY_REWARD msg = new ScriptMessage_DAILY_REWARD(data);
			return msg;
		}
		
		
		public override void NotifyListeners()
		{
			if(Listener != null)
			{
				Listener( this );
			}
		}
	}
}
