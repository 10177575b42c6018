/*
 * Adds typed views over a leaderboard data reply for HIGH_SCORES. Each getter reads the data,
 * first or last object list and wraps every element as a _LeaderboardEntry_HIGH_SCORES.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses{
	public class LeaderboardDataResponse_HIGH_SCORES : LeaderboardDataResponse
	{
		public LeaderboardDataResponse_HIGH_SCORES(GSData data) : base(data){}
		
		/// <summary>
		/// A new GSEnumerable is built on every access, so the list is fetched again and entries
		/// are rewrapped each time.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES> Data_HIGH_SCORES{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES>(response.GetObjectList("data"), (data) => {return new _LeaderboardEntry_HIGH_SCORES(data);});}
		}
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES> First_HIGH_SCORES{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES>(response.GetObjectList("first"), (data) => {return new _LeaderboardEntry_HIGH_SCORES(data);});}
		}
		public GSEnumerable<_LeaderboardEntry_HIGH_SCORES> Last_HIGH_SCORES{
			get{return new GSEnumerable<_LeaderboardEntry_HIGH_SCORES>(response.GetObjectList("last"), (data) => {return new _LeaderboardEntry_HIGH_SCORES(data);});}
		}
	}
}
