/*
 * Builds a LogEventRequest with eventKey fixed to UNHIDE_ACHIEVEMENT. A chained setter adds the
 * ACH_ID attribute, and replies come back as a plain LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UNHIDE_ACHIEVEMENT : GSTypedRequest<LogEventRequest_UNHIDE_ACHIEVEMENT, LogEventResponse>
	{
		public LogEventRequest_UNHIDE_ACHIEVEMENT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UNHIDE_ACHIEVEMENT");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// ACH_ID is sent as a string under that exact key.
		/// </summary>
		public LogEventRequest_UNHIDE_ACHIEVEMENT Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
	}
}
