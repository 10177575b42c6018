/*
 * Builds a LogEventRequest with eventKey fixed to UPDATE_ACH_PROGRESS. Chained setters add the
 * ACH_ID, PROGRESS and SET_AS_TOTAL attributes, and replies come back as a plain LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UPDATE_ACH_PROGRESS : GSTypedRequest<LogEventRequest_UPDATE_ACH_PROGRESS, LogEventResponse>
	{
		public LogEventRequest_UPDATE_ACH_PROGRESS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPDATE_ACH_PROGRESS");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_UPDATE_ACH_PROGRESS Set_ACH_ID( string value )
		{
			request.AddString("ACH_ID", value);
			return this;
		}
		/// <summary>
		/// PROGRESS and SET_AS_TOTAL are both sent as plain numbers; their range is not checked
		/// here.
		/// </summary>
		public LogEventRequest_UPDATE_ACH_PROGRESS Set_PROGRESS( long value )
		{
			request.AddNumber("PROGRESS", value);
			return this;
		}
		public LogEventRequest_UPDATE_ACH_PROGRESS Set_SET_AS_TOTAL( long value )
		{
			request.AddNumber("SET_AS_TOTAL", value);
			return this;
		}
	}
}
