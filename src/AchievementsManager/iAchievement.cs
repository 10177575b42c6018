/*
 * Declares an achievement's fixed data plus its settable progress, hidden flag and completion
 * date.
 */
using UnityEngine;

namespace Achievements
{
	public interface iAchievement
	{
		string ID { get; }
		string description { get; }
		Sprite icon { get; }
		int position { get; }
		int steps { get; }
		int progress { get; set; }
		bool hidden { get; set; }
		bool completed { get; }
		long? dateCompleted { get; set; }
		string nextAchID { get; }
	}
}
