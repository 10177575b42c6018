using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogChallengeEventRequest with eventKey fixed to UPDATE_AVATAR_INDEX. Chained
	/// setters add the challenge instance id and the numeric INDEX attribute, and replies come back
	/// as a plain LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_UPDATE_AVATAR_INDEX : GSTypedRequest<LogChallengeEventRequest_UPDATE_AVATAR_INDEX, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UPDATE_AVATAR_INDEX() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UPDATE_AVATAR_INDEX");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_UPDATE_AVATAR_INDEX SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// INDEX is sent as a number under that exact key; its range is not checked.
		/// </summary>
		public LogChallengeEventRequest_UPDATE_AVATAR_INDEX Set_INDEX( long value )
		{
			request.AddNumber("INDEX", value);
			return this;
		}
	}
}
