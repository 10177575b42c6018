/*
 * Builds an achievement from a GameSparks data record and then fills in its metadata
 * asynchronously. Create copies the player-specific fields straight away and returns the object.
 * It then sends a metadata request whose reply sets the description, steps, icon and
 * next-achievement ID on that same object. Setting the icon ID starts a separate image download,
 * so the icon can arrive after the callback has run.
 */
using System;
using System.Text;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using Milenia.GameSparks;

namespace Achievements
{
	[Serializable]
	public class StandardAchievement : iAchievement
	{
		private string _iconID;
		private Sprite _icon;

		protected StandardAchievement() { }

		/// <summary>
		/// The returned object is only partly filled until the request answers. On error the
		/// callback receives null, but the returned object still exists without metadata.
		/// </summary>
		public static StandardAchievement Create(GSData data, Action<StandardAchievement> callback = null)
		{
			StandardAchievement ach = new StandardAchievement();
			ach.ID = data.GetString("achID");
			ach.progress = data.GetInt("progress").GetValueOrDefault();
			ach.playerID = data.GetString("playerID");
			ach.dateCompleted = data.GetLong("dateCompleted");
			// A missing progress becomes 0, and hidden is stored as an integer where any nonzero
			// value means true.
			ach.hidden = Convert.ToBoolean(data.GetInt("hidden").GetValueOrDefault());

			new LogEventRequest_GET_ACHIEVEMENTS_METADATA().Set_ACH_ID(data.GetString("achID")).Send((response) =>
			{
				// Only the first entry of the returned list is read.
				GSData meta = response.ScriptData.GetGSDataList("Achievements")[0];
				ach.position = meta.GetInt("position").GetValueOrDefault();
				ach.description = meta.GetString("description");
				ach.iconID = meta.GetString("iconID");
                ach.nextAchID = meta.GetString("nextAch");
				// Steps falls back to 1 when the metadata omits it.
				ach.steps = meta.GetInt("steps").GetValueOrDefault(1);

				if (callback != null)
				{
					callback(ach);
				}
			}, (errResult) =>
			{
				Debug.Log(errResult.JSONString);
				if (callback != null)
				{
					callback(null);
				}
			});

			return ach;
		}

		public long? dateCompleted { get; set; }
		public string description { get; protected set; }
		public bool hidden { get; set; }

		public string iconID
		{
			get
			{
				return _iconID;
			}
			// Each assignment requests the image keyed "ACHIEVEMENT_ICON_" plus the ID, and icon
			// stays null until that download calls back.
			protected set
			{
				_iconID = value;
				PictureManager.GetDownloadableImage("ACHIEVEMENT_ICON_" + value, (spr) =>
				{
					_icon = spr;
				});
			}
		}

		public Sprite icon
		{
			get
			{
				return _icon;
			}
		}

		public string ID { get; protected set; }
		public int position { get; protected set; }
		public string playerID { get; protected set; }
		public int steps { get; protected set; }
		public int progress { get; set; }
        public string nextAchID { get; protected set; }
		/// <summary>
		/// Looked up on every read, so this follows whatever the manager currently holds for
		/// nextAchID.
		/// </summary>
		public iAchievement nextAch {get{return AchievementsManager.GetAchievement(nextAchID);}}

		public bool completed
		{
			get
			{
				// Completion depends only on dateCompleted being set, not on progress reaching
				// steps.
				return dateCompleted != null;
			}
		}

		public override string ToString()
		{
			return new StringBuilder()
					.Append("ID: ").Append(ID).Append(",")
					.Append("position: ").Append(position).Append(",")
					.Append("description: ").Append(description).Append(",")
					.Append("steps: ").Append(steps).Append(",")
					.Append("progress: ").Append(progress).Append(",")
					.Append("hidden: ").Append(hidden).Append(",")
					.Append("dateCompleted: ").Append(dateCompleted).Append(",")
					.Append("playerID: ").Append(playerID).Append(",")
					.Append("nextAch: ").Append(nextAchID).Append(",")
				.ToString();
		}
	}
}
