/*
 * Builds an AroundMeLeaderboardRequest for the HIGH_SCORES leaderboard. The constructor fixes the
 * short code, fluent setters add optional fields to the request data, and BuildResponse wraps the
 * reply in the matching typed response.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class AroundMeLeaderboardRequest_HIGH_SCORES : GSTypedRequest<AroundMeLeaderboardRequest_HIGH_SCORES, AroundMeLeaderboardResponse_HIGH_SCORES>
	{
		public AroundMeLeaderboardRequest_HIGH_SCORES() : base("AroundMeLeaderboardRequest")
		{
			// Written before any setter runs, so callers never supply the leaderboard code
			// themselves.
			request.AddString("leaderboardShortCode", "HIGH_SCORES");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast gives null instead of throwing when the reply object is not GSData.
			return new AroundMeLeaderboardResponse_HIGH_SCORES(response as GSData);
		}
		
		/// <summary>
		/// Each setter writes one key into request and returns this, so calls can be chained.
		/// </summary>
		public AroundMeLeaderboardRequest_HIGH_SCORES SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetSocial( bool social )
		{
			request.AddBoolean("social", social);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		public AroundMeLeaderboardRequest_HIGH_SCORES SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
}
