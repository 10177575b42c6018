/*
 * Builds a LogEventRequest with eventKey fixed to SET_FLAG_INFO. Chained setters add the NAME and
 * INFO string attributes, and replies come back as a plain LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SET_FLAG_INFO : GSTypedRequest<LogEventRequest_SET_FLAG_INFO, LogEventResponse>
	{
		public LogEventRequest_SET_FLAG_INFO() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_FLAG_INFO");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// The upper-case key strings are sent as field names exactly as written.
		/// </summary>
		public LogEventRequest_SET_FLAG_INFO Set_NAME( string value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogEventRequest_SET_FLAG_INFO Set_INFO( string value )
		{
			request.AddString("INFO", value);
			return this;
		}
	}
}
