/*
 * Builds a LogChallengeEventRequest with eventKey fixed to SET_FLAG_INFO. Chained setters add the
 * challenge instance id and the NAME and INFO attributes, and replies come back as a plain
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_SET_FLAG_INFO : GSTypedRequest<LogChallengeEventRequest_SET_FLAG_INFO, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_FLAG_INFO() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_FLAG_INFO");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_SET_FLAG_INFO SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The upper-case key strings are sent as field names exactly as written.
		/// </summary>
		public LogChallengeEventRequest_SET_FLAG_INFO Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogChallengeEventRequest_SET_FLAG_INFO Set_INFO( string value )
		{
			request.AddString("INFO", value);
			return this;
		}
	}
}
