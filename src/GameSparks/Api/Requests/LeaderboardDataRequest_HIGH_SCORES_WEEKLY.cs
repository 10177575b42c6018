/*
 * Builds a LeaderboardDataRequest for the HIGH_SCORES_WEEKLY leaderboard. The constructor fixes
 * the short code, chained setters add optional fields such as a challenge instance id or offset,
 * and BuildResponse wraps the reply in the matching weekly typed response.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LeaderboardDataRequest_HIGH_SCORES_WEEKLY : GSTypedRequest<LeaderboardDataRequest_HIGH_SCORES_WEEKLY, LeaderboardDataResponse_HIGH_SCORES_WEEKLY>
	{
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY() : base("LeaderboardDataRequest")
		{
			// Written before any setter runs, so callers never supply the leaderboard code
			// themselves.
			request.AddString("leaderboardShortCode", "HIGH_SCORES_WEEKLY");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast gives null instead of throwing when the reply object is not GSData.
			return new LeaderboardDataResponse_HIGH_SCORES_WEEKLY(response as GSData);
		}
		
		/// <summary>
		/// Each setter writes one key into request and returns this, so calls can be chained in any
		/// order.
		/// </summary>
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetOffset( long offset )
		{
			// Passed through as given; this class does not check its range.
			request.AddNumber("offset", offset);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetSocial( bool social )
		{
			request.AddBoolean("social", social);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		public LeaderboardDataRequest_HIGH_SCORES_WEEKLY SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
}
