/*
 * Builds a LogChallengeEventRequest with eventKey fixed to UPDATE_ACH_PROGRESS. Chained setters
 * add the challenge instance id and the ACH_ID, PROGRESS and SET_AS_TOTAL attributes, and replies
 * come back as a plain LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_UPDATE_ACH_PROGRESS : GSTypedRequest<LogChallengeEventRequest_UPDATE_ACH_PROGRESS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UPDATE_ACH_PROGRESS() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UPDATE_ACH_PROGRESS");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_UPDATE_ACH_PROGRESS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_UPDATE_ACH_PROGRESS Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
		/// <summary>
		/// PROGRESS and SET_AS_TOTAL are both sent as plain numbers; this class does not check
		/// their range.
		/// </summary>
		public LogChallengeEventRequest_UPDATE_ACH_PROGRESS Set_PROGRESS( long value )
		{
			request.AddNumber("PROGRESS", value);
			return this;
		}
		public LogChallengeEventRequest_UPDATE_ACH_PROGRESS Set_SET_AS_TOTAL( long value )
		{
			request.AddNumber("SET_AS_TOTAL", value);
			return this;
		}
	}
}
