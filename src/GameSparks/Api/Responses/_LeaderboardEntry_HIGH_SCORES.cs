/*
 * Adds a SCORE number and a GAME_MODE string, each read by key from the row's data, to a
 * leaderboard row; SCORE is nullable.
 */
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses{
	public class _LeaderboardEntry_HIGH_SCORES : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_HIGH_SCORES(GSData data) : base(data){}
		
		public long? SCORE{
			get{return response.GetNumber("SCORE");}
		}
		public string GAME_MODE{
			get{return response.GetString("GAME_MODE");}
		}
	}
}
