// Stand-in for the GameSparks SDK (GameSparks.Api.Requests): the requests the game sends.
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Responses;
using UnityEngine;

namespace GameSparks.Api.Requests
{
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest")
        {
            request.AddString("deviceId", GS.GSPlatform != null ? GS.GSPlatform.DeviceId : SystemInfo.deviceUniqueIdentifier);
            request.AddString("deviceOS", GS.GSPlatform != null ? GS.GSPlatform.DeviceOS : "STANDALONE");
        }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
    }

    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest() : base("AuthenticationRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }
        public AuthenticationRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
        public AuthenticationRequest SetPassword(string password) { request.AddString("password", password); return this; }
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest() : base("RegistrationRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new RegistrationResponse(response); }
        public RegistrationRequest SetDisplayName(string displayName) { request.AddString("displayName", displayName); return this; }
        public RegistrationRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
        public RegistrationRequest SetPassword(string password) { request.AddString("password", password); return this; }
    }

    /// <summary>
    /// This stub has only SetUserName and SetNewPassword. The SDK's ChangeUserDetailsRequest also
    /// has setters such as SetDisplayName and SetOldPassword.
    /// </summary>
    public class ChangeUserDetailsRequest : GSTypedRequest<ChangeUserDetailsRequest, ChangeUserDetailsResponse>
    {
        public ChangeUserDetailsRequest() : base("ChangeUserDetailsRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new ChangeUserDetailsResponse(response); }
        public ChangeUserDetailsRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
        public ChangeUserDetailsRequest SetNewPassword(string newPassword) { request.AddString("newPassword", newPassword); return this; }
    }

    public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
    {
        public AccountDetailsRequest() : base("AccountDetailsRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new AccountDetailsResponse(response); }
    }

    public class ListVirtualGoodsRequest : GSTypedRequest<ListVirtualGoodsRequest, ListVirtualGoodsResponse>
    {
        public ListVirtualGoodsRequest() : base("ListVirtualGoodsRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new ListVirtualGoodsResponse(response); }
    }

    public class GetDownloadableRequest : GSTypedRequest<GetDownloadableRequest, GetDownloadableResponse>
    {
        public GetDownloadableRequest() : base("GetDownloadableRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new GetDownloadableResponse(response); }
        public GetDownloadableRequest SetShortCode(string shortCode) { request.AddString("shortCode", shortCode); return this; }
    }

    /// <summary>
    /// This stub can set only the short code, entry count and offset. The SDK's
    /// LeaderboardDataRequest also has setters such as SetSocial and SetFriendIds.
    /// </summary>
    public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
    {
        public LeaderboardDataRequest() : base("LeaderboardDataRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new LeaderboardDataResponse(response); }
        public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode) { request.AddString("leaderboardShortCode", shortCode); return this; }
        public LeaderboardDataRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
        public LeaderboardDataRequest SetOffset(long offset) { request.AddNumber("offset", offset); return this; }
    }

    public class GetLeaderboardEntriesRequest : GSTypedRequest<GetLeaderboardEntriesRequest, GetLeaderboardEntriesResponse>
    {
        public GetLeaderboardEntriesRequest() : base("GetLeaderboardEntriesRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new GetLeaderboardEntriesResponse(response); }
        public GetLeaderboardEntriesRequest SetLeaderboards(List<string> leaderboards) { request.AddStringList("leaderboards", leaderboards); return this; }
        public GetLeaderboardEntriesRequest SetPlayer(string player) { request.AddString("player", player); return this; }
    }

    public class EndSessionRequest : GSTypedRequest<EndSessionRequest, EndSessionResponse>
    {
        public EndSessionRequest() : base("EndSessionRequest") { }
        protected override GSTypedResponse BuildResponse(GSObject response) { return new EndSessionResponse(response); }
    }
}
