using UnityEngine;

/// <summary>
/// Runs the race of the loaded level on the engine clock: the countdown (CountDownTime 4 to 0,
/// one step a second, on the COUNT_DOWN menu), then every racer's distance from its speed, the
/// laps, the standings, the knockout rounds and the counters, until the player has run the
/// laps or the knockout is decided and the END menu shows the rank; a finish (FinishTrigger)
/// before that changes nothing. A match also places every rider in GameData.MuityplayerInfos.
/// Nothing is simulated physically: the player's bike drives at its engine value, boosts at its
/// nitrogen value, brakes to half speed and stops while hurt; the AI drive at the engine value
/// of their LevelAIInfo motor and grade. Speeds are km/h and distances metres.
/// </summary>
public class RaceController : MonoBehaviour {

	public static RaceController instance;

	public RacingGameKit.Race_Manager raceManager;
	public MotorInput player;
	public MotorInput[] aiRacers;
	public float lapLength = 1000f;
	// the player's missile group (MissleParent) and the waypoint loop it flies
	public MissleParent missile;
	public GameObject[] waypoints;
	// the nitrogen a boost burns each second
	public float nitrogenUseSpeed = 25f;

	MotorInput[] racers;
	float[] speeds;
	float[] distances;
	// 0 while racing, otherwise the place taken at the finish or the knockout
	int[] places;
	// the race time at each place taken
	float[] times;
	int finishedCount;
	float countDownTimer;
	float sprintTime;
	bool wasHurt;
	bool isOver;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	void Start () {
		GameStaticData.magnet = false;
		int count = GameData.selectedLevel.GetPlayerCount();
		racers = new MotorInput[count];
		speeds = new float[count];
		distances = new float[count];
		places = new int[count];
		times = new float[count];
		racers[0] = player;
		player.fsm.skin.SetWeapon(GameData.selectedWeapon.type);
		for (int i = 0; i < aiRacers.Length; i++) {
			if (i + 1 < count) {
				racers[i + 1] = aiRacers[i];
				speeds[i + 1] = i < GameData.selectedLevel.aiInfos.Length ? AISpeed(GameData.selectedLevel.aiInfos[i]) : GameData.selectedMotor.CurrentEngineValue;
			} else {
				aiRacers[i].gameObject.SetActive(false);
			}
		}
	}

	void Update () {
		MenuType type = MenuRootController.instance.currentType();
		if (isOver) {
			return;
		}
		// Only the race's own finish counts: a finish before the player has run the laps, or
		// before the knockout is decided, puts the race back where it was.
		if (raceManager.raceState == RacingGameKit.RaceState.Finished && places[0] == 0) {
			raceManager.raceState = GameData.selectedLevel.CountDownTime > 0 ? RacingGameKit.RaceState.Waiting : RacingGameKit.RaceState.Started;
		}
		switch (raceManager.raceState) {
		case RacingGameKit.RaceState.Waiting:
			CountDown();
			break;
		case RacingGameKit.RaceState.Started:
			// A restart loads the level again under START_LOAD: this race is over.
			if (type != MenuType.START_LOAD) {
				Drive(GameData.selectedLevel);
			}
			break;
		}
		// Waits for the HUD, so the END menu never goes under the countdown or the pause menu.
		if (raceManager.raceState == RacingGameKit.RaceState.Finished && (type == MenuType.PLAY || type == MenuType.BUTTON_PLAY)) {
			EndRace(GameData.selectedLevel);
		}
	}

	void CountDown () {
		countDownTimer += Time.deltaTime;
		int next = Mathf.Max(4 - (int)countDownTimer, 0);
		if (next >= GameData.selectedLevel.CountDownTime) {
			return;
		}
		if (GameData.selectedLevel.CountDownTime == 4) {
			MenuRootController.instance.ShowMenu(MenuType.COUNT_DOWN);
		}
		GameData.selectedLevel.CountDownTime = next;
		if (next == 0) {
			raceManager.raceState = RacingGameKit.RaceState.Started;
			if (GameData.selectedProp.isStartSprint) {
				sprintTime = GameData.selectedProp.startSprintTime;
				SoundManager.instance.PlayStartSprintVoices();
			}
			if (GameData.selectedProp.isShield && player.shieldTrigger != null) {
				player.isShield = true;
				player.shieldTrigger.Open(true);
			}
		}
	}

	void Drive (LevelData level) {
		float dt = Time.deltaTime;
		level.CurrentTime += dt;
		bool isHurt = player.fsm.state == MotorFSM.State.Hurt;
		if (isHurt && !wasHurt) {
			level.DamageCount++;
			RaceInfoShow hud = FindObjectOfType<RaceInfoShow>();
			if (hud != null) {
				hud.ShowCollectDamage();
			}
			SoundManager.instance.PlayDamageVoices();
		}
		wasHurt = isHurt;
		level.isResetGame = isHurt;

		if (player.useSpeedMotor) {
			level.CurrentNitrogenCount -= nitrogenUseSpeed * dt;
			if (level.CurrentNitrogenCount <= 0) {
				level.CurrentNitrogenCount = 0;
				player.useSpeedMotor = false;
			}
		} else if (GameData.selectedProp.isAutoNitrogen) {
			AddNitrogen(GameData.selectedProp.nitrogenValue * dt);
		}
		sprintTime -= dt;
		if (isHurt) {
			speeds[0] = 0;
		} else if (player.useSpeedMotor || sprintTime > 0) {
			speeds[0] = GameData.selectedMotor.CurrentNitrogenValue;
		} else if (player.isBrake) {
			speeds[0] = GameData.selectedMotor.CurrentEngineValue / 2;
		} else {
			speeds[0] = GameData.selectedMotor.CurrentEngineValue;
		}
		level.CurrentSpeed = (int)speeds[0];
		bool knockout = level.levelType == LevelType.Knockout || level.levelType == LevelType.MultiplayerKnockout;

		for (int i = 0; i < racers.Length; i++) {
			if (places[i] > 0 || racers[i].fsm.state == MotorFSM.State.Hurt) {
				continue;
			}
			distances[i] += speeds[i] * dt / 3.6f;
			if (!knockout && distances[i] >= level.lapCount * lapLength) {
				places[i] = ++finishedCount;
				times[i] = level.CurrentTime;
				if (i == 0) {
					raceManager.FinishGame();
				}
			}
		}
		if (knockout) {
			Knockout(level);
		}
		for (int i = 0; i < racers.Length; i++) {
			racers[i].GetComponent<RacingGameKit.Racer_Register>().RacerDetail.RacerStanding = Standing(i);
		}
		level.CurrentRank = Standing(0);
		level.CurrentLap = Mathf.Min((int)(distances[0] / lapLength) + 1, level.lapCount);
	}

	/// <summary>
	/// A warm-up of baseKnockoutWarnTime, then rounds of baseKnockoutTime: at the end of each the
	/// last racer is out. The player wins as the last one left.
	/// </summary>
	void Knockout (LevelData level) {
		if (level.isPrewarm) {
			level.isPrewarm = level.CurrentTime < GameData.baseKnockoutWarnTime;
			return;
		}
		level.CurrentCountDownTime -= Time.deltaTime;
		if (level.CurrentCountDownTime > 0) {
			return;
		}
		level.CurrentCountDownTime = GameData.baseKnockoutTime;
		// The last one on the road; the player keeps a tie.
		int last = -1;
		for (int i = 0; i < racers.Length; i++) {
			if (places[i] == 0 && (last < 0 || distances[i] <= distances[last])) {
				last = i;
			}
		}
		places[last] = level.CurrentPlayerCount;
		times[last] = level.CurrentTime;
		RaceInfoShow hud = FindObjectOfType<RaceInfoShow>();
		if (hud != null) {
			hud.ShowEliminateTip(places[last], false);
		}
		if (last == 0) {
			raceManager.FinishGame();
		} else {
			racers[last].gameObject.SetActive(false);
		}
		level.CurrentPlayerCount--;
		if (level.CurrentPlayerCount == 1 && places[0] == 0) {
			places[0] = 1;
			times[0] = level.CurrentTime;
			raceManager.FinishGame();
		}
	}

	/// <summary>
	/// The place a racer holds or has taken: behind everyone who finished, and behind the racers
	/// further on.
	/// </summary>
	int Standing (int index) {
		if (places[index] > 0) {
			return places[index];
		}
		int standing = finishedCount + 1;
		for (int i = 0; i < racers.Length; i++) {
			if (places[i] == 0 && distances[i] > distances[index]) {
				standing++;
			}
		}
		return standing;
	}

	void EndRace (LevelData level) {
		isOver = true;
		player.useSpeedMotor = false;
		level.OverTime = level.CurrentTime;
		level.OverRank = places[0];
		level.GetRank(level.OverTime);
		if (level.levelType == LevelType.MultiplayerClassic || level.levelType == LevelType.MultiplayerKnockout) {
			PlaceRiders(level);
		}
		MenuRootController.instance.ShowMenu(MenuType.END);
	}

	/// <summary>
	/// Every rider's place and time, for the rank list and the record board. The riders still on
	/// the road take the next places in the order they would finish at their speed; in a knockout,
	/// the furthest first, at the time it ends.
	/// </summary>
	void PlaceRiders (LevelData level) {
		for (int i = 1; i < racers.Length; i++) {
			if (places[i] == 0) {
				times[i] = level.levelType == LevelType.MultiplayerKnockout ? level.CurrentTime : level.CurrentTime + (level.lapCount * lapLength - distances[i]) * 3.6f / speeds[i];
			}
		}
		for (int n = 1; n < racers.Length; n++) {
			int next = -1;
			for (int i = 1; i < racers.Length; i++) {
				if (places[i] == 0 && (next < 0 || times[i] < times[next] || times[i] == times[next] && distances[i] > distances[next])) {
					next = i;
				}
			}
			if (next > 0) {
				places[next] = ++finishedCount;
			}
		}
		for (int i = 0; i < racers.Length; i++) {
			GameData.MuityplayerInfos[racers[i].index].Rank = places[i];
			GameData.MuityplayerInfos[racers[i].index].Time = times[i];
		}
	}

	/// <summary>
	/// The engine value of the AI's motor at its grade.
	/// </summary>
	float AISpeed (LevelAIInfo info) {
		foreach (GameObject motor in MotorShowController.instance.Motors) {
			MotorData data = motor.GetComponent<MotorData>();
			if (data.motorType == info.motorType) {
				MotorUnitGradeInfo[] grades = data.motorUnits[0].unitGradeInfos;
				return grades[Mathf.Min(info.aiLevel, grades.Length - 1)].unitValue;
			}
		}
		return GameData.selectedMotor.CurrentEngineValue;
	}

	/// <summary>
	/// The gauge holds one bar (100), two with the Reserve prop.
	/// </summary>
	void AddNitrogen (float value) {
		float max = GameData.selectedProp.isReserve ? 200 : 100;
		GameData.selectedLevel.CurrentNitrogenCount = Mathf.Max(GameData.selectedLevel.CurrentNitrogenCount, Mathf.Min(GameData.selectedLevel.CurrentNitrogenCount + value, max));
	}

	/// <summary>
	/// A stunt, a coin or a knock by the player (CollectTrigger); stunts and knocks add nitrogen.
	/// </summary>
	public void Collect (TaskType type) {
		LevelData level = GameData.selectedLevel;
		RaceInfoShow hud = FindObjectOfType<RaceInfoShow>();
		switch (type) {
		case TaskType.Roller:
			level.RollerCount++;
			if (hud != null) hud.ShowCollectRoller();
			SoundManager.instance.PlayStuntVoices();
			break;
		case TaskType.Spiral:
			level.SpiralCount++;
			if (hud != null) hud.ShowCollectSpiral();
			SoundManager.instance.PlayStuntVoices();
			break;
		case TaskType.Knocked:
			level.KnockedCount++;
			if (hud != null) hud.ShowCollectKnocked();
			SoundManager.instance.PlayKnockedVoices();
			break;
		case TaskType.GetCoin:
			level.GetCoinCount++;
			if (hud != null) hud.ShowCollectGetCoin();
			SoundManager.instance.PlayEatGold();
			return;
		}
		AddNitrogen(GameData.selectedProp.nitrogenValue);
	}

	/// <summary>
	/// Back on the bike after a crash (ResetGame), with the RevivalSprint prop's boost.
	/// </summary>
	public void Revive () {
		player.fsm.processEvent(MotorFSM.Event.RESET, null);
		if (GameData.selectedProp.isRevivalSprint) {
			sprintTime = GameData.selectedProp.revivalSprintTime;
		}
	}
}
