/*
 * Adds typed views over a leaderboard data reply for HIGH_SCORES_WEEKLY. Each getter reads the
 * data, first or last object list and wraps every element as a
 * _LeaderboardEntry_HIGH_SCORES_WEEKLY.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses{
	public class LeaderboardDataResponse_HIGH_SCORES_WEEKLY : LeaderboardDataResponse
	{
		public LeaderboardDataResponse_HIGH_SCORES_WEEKLY(GSData data) : base(data){}
		
		/// <summary>
		/// A new GSEnumerable is built on every access, so the list is fetched again and entries
		/// are rewrapped each time; cache the result if you iterate it often.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY> Data_HIGH_SCORES_WEEKLY{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY>(response.GetObjectList("data"), (data) => {return new _LeaderboardEntry_HIGH_SCORES_WEEKLY(data);});}
		}
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY> First_HIGH_SCORES_WEEKLY{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY>(response.GetObjectList("first"), (data) => {return new _LeaderboardEntry_HIGH_SCORES_WEEKLY(data);});}
		}
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY> Last_HIGH_SCORES_WEEKLY{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES_WEEKLY>(response.GetObjectList("last"), (data) => {return new _LeaderboardEntry_HIGH_SCORES_WEEKLY(data);});}
		}
	}
}
