// Stand-in for the GameSparks SDK (GameSparks.Api.Responses): typed views over the server's replies.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data) { }
        public string AuthToken { get { return response.GetString("authToken"); } }
        public bool? NewPlayer { get { return response.GetBoolean("newPlayer"); } }
        public string UserId { get { return response.GetString("userId"); } }
    }

    public class RegistrationResponse : AuthenticationResponse
    {
        public RegistrationResponse(GSData data) : base(data) { }
    }

    public class ChangeUserDetailsResponse : GSTypedResponse
    {
        public ChangeUserDetailsResponse(GSData data) : base(data) { }
    }

    public class AccountDetailsResponse : GSTypedResponse
    {
        public AccountDetailsResponse(GSData data) : base(data) { }
        public long? Currency1 { get { return response.GetNumber("currency1"); } }
        public long? Currency2 { get { return response.GetNumber("currency2"); } }
    }

    public class ListVirtualGoodsResponse : GSTypedResponse
    {
        public ListVirtualGoodsResponse(GSData data) : base(data) { }
        public GSEnumerable<_VirtualGood> VirtualGoods
        {
            get { return new GSEnumerable<_VirtualGood>(response.GetObjectList("virtualGoods"), data => new _VirtualGood(data)); }
        }

        public class _VirtualGood : GSTypedResponse
        {
            public _VirtualGood(GSData data) : base(data) { }
            public string ShortCode { get { return response.GetString("shortCode"); } }
            public string Tags { get { return response.GetString("tags"); } }
            public GSData PropertySet { get { return response.GetGSData("propertySet"); } }
        }
    }

    public class GetDownloadableResponse : GSTypedResponse
    {
        public GetDownloadableResponse(GSData data) : base(data) { }
        public string Url { get { return response.GetString("url"); } }
    }

    public class LeaderboardDataResponse : GSTypedResponse
    {
        public LeaderboardDataResponse(GSData data) : base(data) { }
        /// <summary>
        /// Empty in this stub, so an entry offers only BaseData, ScriptData and the error
        /// accessors; the GameSparks SDK's entry class also reads fields such as the rank and the
        /// user name from the reply.
        /// </summary>
        public class _LeaderboardData : GSTypedResponse
        {
            public _LeaderboardData(GSData data) : base(data) { }
        }
    }

    public class AroundMeLeaderboardResponse : LeaderboardDataResponse
    {
        public AroundMeLeaderboardResponse(GSData data) : base(data) { }
    }

    public class GetLeaderboardEntriesResponse : GSTypedResponse
    {
        public GetLeaderboardEntriesResponse(GSData data) : base(data) { }
    }

    public class EndSessionResponse : GSTypedResponse
    {
        public EndSessionResponse(GSData data) : base(data) { }
        public long? SessionDuration { get { return response.GetNumber("sessionDuration"); } }
    }

    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data) { }
    }

    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data) { }
    }
}
