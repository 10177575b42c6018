/*
 * Builds a LogChallengeEventRequest with eventKey fixed to UNHIDE_ACHIEVEMENT. Chained setters add
 * the challenge instance id and the ACH_ID attribute, and replies come back as a plain
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_UNHIDE_ACHIEVEMENT : GSTypedRequest<LogChallengeEventRequest_UNHIDE_ACHIEVEMENT, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UNHIDE_ACHIEVEMENT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UNHIDE_ACHIEVEMENT");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_UNHIDE_ACHIEVEMENT SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// ACH_ID is sent as a string under that exact key; the value is not checked.
		/// </summary>
		public LogChallengeEventRequest_UNHIDE_ACHIEVEMENT Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
}
