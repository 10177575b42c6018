/*
 * Turns server script messages keyed ".ScriptMessage_ACH_COMPLETED" into typed objects and passes
 * each one to the static Listener, if one is set.
 */
using System;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Messages{
	public class ScriptMessage_ACH_COMPLETED : ScriptMessage
	{
		public ScriptMessage_ACH_COMPLETED(GSData data) : base(data){}
		public static Action<ScriptMessage_ACH_COMPLETED> Listener;
		
		/// <summary>
		/// Runs once, on this type's first use; until then no handler is registered for this key.
		/// </summary>
		static ScriptMessage_ACH_COMPLETED()
		{
			GSMessage.handlers.Add(".ScriptMessage_ACH_COMPLETED", Create);
		}
		
		static ScriptMessage_ACH_COMPLETED Create(GSData data)
		{
			ScriptMessage_ACH_COMPLETED msg = new ScriptMessage_ACH_COMPLETED(data);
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
