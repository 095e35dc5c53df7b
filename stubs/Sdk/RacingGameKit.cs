// Stand-in for the RacingGameKit race kit: the race manager's state and the racer's standing, as plain state.
using UnityEngine;

namespace RacingGameKit
{
	public enum RaceState
	{
		Waiting,
		Started,
		Finished
	}

	public class Race_Manager : MonoBehaviour
	{
		public RaceState raceState;

		public void FinishGame()
		{
			raceState = RaceState.Finished;
		}
	}

	public class RacerDetail
	{
		public int RacerStanding = 1; // 1 = first place
	}

	public class Racer_Register : MonoBehaviour
	{
		public RacerDetail RacerDetail = new RacerDetail();
	}
}

// RankLabel.cs and ShieldTrigger.cs name RaceState.Started without `using RacingGameKit`.
public static class RaceState
{
	public const RacingGameKit.RaceState Started = RacingGameKit.RaceState.Started;
}
