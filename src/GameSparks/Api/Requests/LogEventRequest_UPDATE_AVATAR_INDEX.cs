/*
 * Builds a LogEventRequest with eventKey fixed to UPDATE_AVATAR_INDEX. A chained setter adds the
 * numeric INDEX attribute, and replies come back as a plain LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UPDATE_AVATAR_INDEX : GSTypedRequest<LogEventRequest_UPDATE_AVATAR_INDEX, LogEventResponse>
	{
		public LogEventRequest_UPDATE_AVATAR_INDEX() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPDATE_AVATAR_INDEX");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		/// <summary>
		/// INDEX is sent as a number under that exact key.
		/// </summary>
		public LogEventRequest_UPDATE_AVATAR_INDEX Set_INDEX( long value )
		{
			request.AddNumber("INDEX", value);
			return this;
		}
	}
}
