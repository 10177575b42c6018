using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests {
	//------------------------------------------------------

	public class LogEventRequest_ADD_ACHIEVEMENT : GSTypedRequest<LogEventRequest_ADD_ACHIEVEMENT, LogEventResponse>
	{
		public LogEventRequest_ADD_ACHIEVEMENT() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "ADD_ACHIEVEMENT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_ACHIEVEMENT Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_ADD_ACHIEVEMENT : GSTypedRequest<LogChallengeEventRequest_ADD_ACHIEVEMENT, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ADD_ACHIEVEMENT() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ADD_ACHIEVEMENT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the achievement event should be associated with
		///</summary>
		public LogChallengeEventRequest_ADD_ACHIEVEMENT SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_ACHIEVEMENT Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_ADD_COLLECTABLE : GSTypedRequest<LogEventRequest_ADD_COLLECTABLE, LogEventResponse>
	{
		public LogEventRequest_ADD_COLLECTABLE() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "ADD_COLLECTABLE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTABLE Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTABLE Set_CURRENCY_REF( long value )
		{
			request.AddNumber("CURRENCY_REF", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTABLE Set_COST( long value )
		{
			request.AddNumber("COST", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_ADD_COLLECTABLE : GSTypedRequest<LogChallengeEventRequest_ADD_COLLECTABLE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ADD_COLLECTABLE() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ADD_COLLECTABLE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the collectable event should be associated with
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTABLE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTABLE Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTABLE Set_CURRENCY_REF( long value )
		{
			request.AddNumber("CURRENCY_REF", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTABLE Set_COST( long value )
		{
			request.AddNumber("COST", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_ADD_COLLECTIBLE_2 : GSTypedRequest<LogEventRequest_ADD_COLLECTIBLE_2, LogEventResponse>
	{
		public LogEventRequest_ADD_COLLECTIBLE_2() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "ADD_COLLECTIBLE_2");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTIBLE_2 Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTIBLE_2 Set_CURRENCY1_COST( long value )
		{
			request.AddNumber("CURRENCY1_COST", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_COLLECTIBLE_2 Set_CURRENCY2_COST( long value )
		{
			request.AddNumber("CURRENCY2_COST", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_ADD_COLLECTIBLE_2 : GSTypedRequest<LogChallengeEventRequest_ADD_COLLECTIBLE_2, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ADD_COLLECTIBLE_2() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ADD_COLLECTIBLE_2");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the collectable event should be associated with
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTIBLE_2 SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTIBLE_2 Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTIBLE_2 Set_CURRENCY1_COST( long value )
		{
			request.AddNumber("CURRENCY1_COST", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_COLLECTIBLE_2 Set_CURRENCY2_COST( long value )
		{
			request.AddNumber("CURRENCY2_COST", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_ADD_CURRENCY : GSTypedRequest<LogEventRequest_ADD_CURRENCY, LogEventResponse>
	{
		public LogEventRequest_ADD_CURRENCY() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "ADD_CURRENCY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_CURRENCY Set_CURRENCY_REF( long value )
		{
			request.AddNumber("CURRENCY_REF", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_ADD_CURRENCY Set_AMOUNT( long value )
		{
			request.AddNumber("AMOUNT", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_ADD_CURRENCY : GSTypedRequest<LogChallengeEventRequest_ADD_CURRENCY, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ADD_CURRENCY() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ADD_CURRENCY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the currency event should be associated with
		///</summary>
		public LogChallengeEventRequest_ADD_CURRENCY SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_CURRENCY Set_CURRENCY_REF( long value )
		{
			request.AddNumber("CURRENCY_REF", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_ADD_CURRENCY Set_AMOUNT( long value )
		{
			request.AddNumber("AMOUNT", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_COLLECTABLES : GSTypedRequest<LogEventRequest_GET_COLLECTABLES, LogEventResponse>
	{
		public LogEventRequest_GET_COLLECTABLES() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_COLLECTABLES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
	public class LogChallengeEventRequest_GET_COLLECTABLES : GSTypedRequest<LogChallengeEventRequest_GET_COLLECTABLES, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_COLLECTABLES() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_COLLECTABLES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get collectable event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_COLLECTABLES SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_DISPLAY_NAME : GSTypedRequest<LogEventRequest_GET_DISPLAY_NAME, LogEventResponse>
	{
		public LogEventRequest_GET_DISPLAY_NAME() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_DISPLAY_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_GET_DISPLAY_NAME Set_ID( string value )
		{
			request.AddString("ID", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_GET_DISPLAY_NAME : GSTypedRequest<LogChallengeEventRequest_GET_DISPLAY_NAME, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_DISPLAY_NAME() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_DISPLAY_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get display name event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_DISPLAY_NAME SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_GET_DISPLAY_NAME Set_ID( string value )
		{
			request.AddString("ID", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_FLAG_INFO : GSTypedRequest<LogEventRequest_GET_FLAG_INFO, LogEventResponse>
	{
		public LogEventRequest_GET_FLAG_INFO() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_FLAG_INFO");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_GET_FLAG_INFO Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_GET_FLAG_INFO : GSTypedRequest<LogChallengeEventRequest_GET_FLAG_INFO, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_FLAG_INFO() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_FLAG_INFO");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get flag info event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_FLAG_INFO SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_GET_FLAG_INFO Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_NEW_NAME : GSTypedRequest<LogEventRequest_GET_NEW_NAME, LogEventResponse>
	{
		public LogEventRequest_GET_NEW_NAME() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_NEW_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
	public class LogChallengeEventRequest_GET_NEW_NAME : GSTypedRequest<LogChallengeEventRequest_GET_NEW_NAME, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_NEW_NAME() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_NEW_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get new name event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_NEW_NAME SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_PLAYER_ACHIEVEMENTS : GSTypedRequest<LogEventRequest_GET_PLAYER_ACHIEVEMENTS, LogEventResponse>
	{
		public LogEventRequest_GET_PLAYER_ACHIEVEMENTS() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_PLAYER_ACHIEVEMENTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
	public class LogChallengeEventRequest_GET_PLAYER_ACHIEVEMENTS : GSTypedRequest<LogChallengeEventRequest_GET_PLAYER_ACHIEVEMENTS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_PLAYER_ACHIEVEMENTS() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_PLAYER_ACHIEVEMENTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get player achievements event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_PLAYER_ACHIEVEMENTS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_PLAYER_DETAILS : GSTypedRequest<LogEventRequest_GET_PLAYER_DETAILS, LogEventResponse>
	{
		public LogEventRequest_GET_PLAYER_DETAILS() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_PLAYER_DETAILS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_GET_PLAYER_DETAILS Set_ID( string value )
		{
			request.AddString("ID", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_GET_PLAYER_DETAILS : GSTypedRequest<LogChallengeEventRequest_GET_PLAYER_DETAILS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_PLAYER_DETAILS() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_PLAYER_DETAILS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get player details event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_PLAYER_DETAILS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_GET_PLAYER_DETAILS Set_ID( string value )
		{
			request.AddString("ID", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_VIDEO_TIME : GSTypedRequest<LogEventRequest_VIDEO_TIME, LogEventResponse>
	{
		public LogEventRequest_VIDEO_TIME() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "VIDEO_TIME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_VIDEO_TIME Set_TIME_VALUE( long value )
		{
			request.AddNumber("TIME_VALUE", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_VIDEO_TIME : GSTypedRequest<LogChallengeEventRequest_VIDEO_TIME, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_VIDEO_TIME() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "VIDEO_TIME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the video time event should be associated with
		///</summary>
		public LogChallengeEventRequest_VIDEO_TIME SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_VIDEO_TIME Set_TIME_VALUE( long value )
		{
			request.AddNumber("TIME_VALUE", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_GET_ACHIEVEMENTS_METADATA : GSTypedRequest<LogEventRequest_GET_ACHIEVEMENTS_METADATA, LogEventResponse>
	{
		public LogEventRequest_GET_ACHIEVEMENTS_METADATA() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_ACHIEVEMENTS_METADATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_GET_ACHIEVEMENTS_METADATA Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_GET_ACHIEVEMENTS_METADATA : GSTypedRequest<LogChallengeEventRequest_GET_ACHIEVEMENTS_METADATA, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_ACHIEVEMENTS_METADATA() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_ACHIEVEMENTS_METADATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the get achievements metadata event should be associated with
		///</summary>
		public LogChallengeEventRequest_GET_ACHIEVEMENTS_METADATA SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_GET_ACHIEVEMENTS_METADATA Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_LOAD_ACHIEVEMENTS : GSTypedRequest<LogEventRequest_LOAD_ACHIEVEMENTS, LogEventResponse>
	{
		public LogEventRequest_LOAD_ACHIEVEMENTS() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "LOAD_ACHIEVEMENTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
	public class LogChallengeEventRequest_LOAD_ACHIEVEMENTS : GSTypedRequest<LogChallengeEventRequest_LOAD_ACHIEVEMENTS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LOAD_ACHIEVEMENTS() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "LOAD_ACHIEVEMENTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the load achievements event should be associated with
		///</summary>
		public LogChallengeEventRequest_LOAD_ACHIEVEMENTS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_POST_SCORE : GSTypedRequest<LogEventRequest_POST_SCORE, LogEventResponse>
	{
		public LogEventRequest_POST_SCORE() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_SCORE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_POST_SCORE Set_SCORE( long value )
		{
			request.AddNumber("SCORE", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_POST_SCORE Set_GAME_MODE( string value )
		{
			request.AddString("GAME_MODE", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_POST_SCORE Set_GAME_MODE_WEEKLY( string value )
		{
			request.AddString("GAME_MODE_WEEKLY", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_POST_SCORE : GSTypedRequest<LogChallengeEventRequest_POST_SCORE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_SCORE() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_SCORE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the post score event should be associated with
		///</summary>
		public LogChallengeEventRequest_POST_SCORE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_POST_SCORE Set_SCORE( long value )
		{
			request.AddNumber("SCORE", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_POST_SCORE Set_GAME_MODE( string value )
		{
			request.AddString("GAME_MODE", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_POST_SCORE Set_GAME_MODE_WEEKLY( string value )
		{
			request.AddString("GAME_MODE_WEEKLY", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_SET_COLLECTABLES : GSTypedRequest<LogEventRequest_SET_COLLECTABLES, LogEventResponse>
	{
		public LogEventRequest_SET_COLLECTABLES() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_COLLECTABLES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_SET_COLLECTABLES Set_COLLECTABLES_DATA( GSData value )
		{
			request.AddObject("COLLECTABLES_DATA", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_SET_COLLECTABLES : GSTypedRequest<LogChallengeEventRequest_SET_COLLECTABLES, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_COLLECTABLES() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_COLLECTABLES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the set collectable event should be associated with
		///</summary>
		public LogChallengeEventRequest_SET_COLLECTABLES SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_SET_COLLECTABLES Set_COLLECTABLES_DATA( GSData value )
		{
			request.AddObject("COLLECTABLES_DATA", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_SET_CURRENCY : GSTypedRequest<LogEventRequest_SET_CURRENCY, LogEventResponse>
	{
		public LogEventRequest_SET_CURRENCY() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_CURRENCY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_SET_CURRENCY Set_CURRENCY( long value )
		{
			request.AddNumber("CURRENCY", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_SET_CURRENCY Set_AMOUNT( long value )
		{
			request.AddNumber("AMOUNT", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_SET_CURRENCY : GSTypedRequest<LogChallengeEventRequest_SET_CURRENCY, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_CURRENCY() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_CURRENCY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the set currency event should be associated with
		///</summary>
		public LogChallengeEventRequest_SET_CURRENCY SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_SET_CURRENCY Set_CURRENCY( long value )
		{
			request.AddNumber("CURRENCY", value);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_SET_CURRENCY Set_AMOUNT( long value )
		{
			request.AddNumber("AMOUNT", value);
			return this;
		}
	}
	
	//------------------------------------------------------

	public class LogEventRequest_SET_DISPLAY_NAME : GSTypedRequest<LogEventRequest_SET_DISPLAY_NAME, LogEventResponse>
	{
		public LogEventRequest_SET_DISPLAY_NAME() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_DISPLAY_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogEventRequest_SET_DISPLAY_NAME Set_DISPLAY_NAME( string value )
		{
			request.AddString("DISPLAY_NAME", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_SET_DISPLAY_NAME : GSTypedRequest<LogChallengeEventRequest_SET_DISPLAY_NAME, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_DISPLAY_NAME() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_DISPLAY_NAME");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		///<summary>
		/// Challenge instance the set display name event should be associated with
		///</summary>
		public LogChallengeEventRequest_SET_DISPLAY_NAME SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		///<summary>
		/// Sends extended data along with this request.
		///</summary>
		public LogChallengeEventRequest_SET_DISPLAY_NAME Set_DISPLAY_NAME( string value )
		{
			request.AddString("DISPLAY_NAME", value);
			return this;
		}
	}
	
}
