/*
 * Scene-wide singleton. Awake loads the save before building the shared managers, so constructors
 * such as CharaStatusSaveData can read save data. Start sets up story and title. When the title
 * ends, HomeIn switches to stage select, opens the home UI and defers OnHomeIn to the next Update.
 * Update ticks the title only in TITLE, the battle manager every frame, and the victory flow only
 * in VICTORY_SCENE, where IsDarkKingVictory picks the victory manager. It also submits ranking
 * data and stores the returned lists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲームの中心。セーブの読込、共有するマネージャーの生成、タイトルの進行と場面の状態を持つ。
/// </summary>
public class GameManager : MonoBehaviour {
	public enum GAME_SCENE {
		TITLE,
		STAGE_SELECT,
		BATTLE_SCENE,
		BOSS_FIRST,
		BOSS_SCENE,
		BOSS_DEAD,
		GAMEOVER_SCENE,
		VICTORY_SCENE,
	}

	/// <summary>
	/// 広告の結果を受け取る先
	/// </summary>
	public class AdsData {
		public System.Action OnAdsOk;
		public System.Action OnAdsFailed;
	}

	//ランキングの一覧の人数
	const int RANKING_NUM = 30;

	/// <summary>
	/// Set in Awake; getInstance returns null before that.
	/// </summary>
	static GameManager main;

	/// <summary>
	/// ホームに入るたびに呼ばれる
	/// </summary>
	public System.Action OnHomeIn;

	public CharaStatusSaveData charaStatusSaveData;
	public SpecialItemDataBase specialItemDataBase;
	public StageDataSaveLoad stageDataSaveLoad;
	public AdsData AdsManagerData = new AdsData();

	public bool IsDarkKingVictory { get; set; }

	/// <summary>
	/// 魔王を倒した時は魔王用の勝利処理
	/// </summary>
	public VictoryManager VictoryManagerBase {
		get { return IsDarkKingVictory ? _victoryManagerDarkKing : _victoryManager; }
	}

	MsgDataManager _msgDataManager;
	SkillStatusFixingManager _skillStatusFixingManager;
	BattleManager _battleManager;
	VictoryManager _victoryManager;
	VictoryManager _victoryManagerDarkKing;
	TitleManager _titleManager;
	StoryManager _storyManager;
	GAME_SCENE _scene = GAME_SCENE.TITLE;
	bool _rankingSuccess;
	bool _homeInPending;

	void Awake() {
		main = this;
		// Must come first, because the constructors below read save data.
		SaveLoad.InitializeAuto();
		_msgDataManager = new MsgDataManager();
		_skillStatusFixingManager = new SkillStatusFixingManager();
		specialItemDataBase = new SpecialItemDataBase();
		charaStatusSaveData = new CharaStatusSaveData();
		stageDataSaveLoad = new StageDataSaveLoad();
		// The instance is not stored here; other code reaches it through
		// StageDataBaseManager.getInstance().
		new StageDataBaseManager();
		_battleManager = new BattleManager(this);
		_victoryManager = new VictoryManager(this);
		_victoryManagerDarkKing = new VictoryManager_DarkKing(this);
	}

	void Start() {
		// Runs in Start, after every Awake has finished, so other singletons already exist.
		_storyManager = new StoryManager(this);
		_storyManager.StoryBattleSetting();
		_titleManager = new TitleManager();
		_titleManager.OnTitleEnd = TitleEnd;
		_titleManager.TitleStartSetting();
	}

	void Update() {
		if (_homeInPending) {
			// Cleared before invoking, so a handler that calls HomeIn again schedules a fresh call
			// instead of losing it.
			_homeInPending = false;
			if (OnHomeIn != null) {
				OnHomeIn();
			}
		}
		if (_scene == GAME_SCENE.TITLE) {
			_titleManager.UpdateTitle();
		}
		// The battle manager is updated every frame, whatever the scene.
		_battleManager.Update();
		if (_scene == GAME_SCENE.VICTORY_SCENE) {
			VictoryManagerBase.VictoryMove();
		}
	}

	public static GameManager getInstance() {
		return main;
	}

	public MsgDataManager GetMsgDataManager() {
		return _msgDataManager;
	}

	public BattleManager GetBattleManager() {
		return _battleManager;
	}

	void TitleEnd() {
		HomeIn();
	}

	/// <summary>
	/// ホームを開き、次のフレームでOnHomeInを呼ぶ(呼び出し元のホームへ戻る処理が先に済む)
	/// </summary>
	void HomeIn() {
		SetScene(GAME_SCENE.STAGE_SELECT);
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
		_homeInPending = true;
	}

	public void SetScene(GAME_SCENE scene) {
		_scene = scene;
	}

	public GAME_SCENE getScene() {
		return _scene;
	}

	public bool IsBattleScene() {
		return _scene == GAME_SCENE.BATTLE_SCENE || _scene == GAME_SCENE.BOSS_FIRST || _scene == GAME_SCENE.BOSS_SCENE || _scene == GAME_SCENE.BOSS_DEAD;
	}

	/// <summary>
	/// 戦闘が進んでいない時(戦闘外・演出中・一時停止中)
	/// </summary>
	public bool isGameStop() {
		// BOSS_FIRST and BOSS_DEAD count as battle scenes for IsBattleScene but still stop here,
		// as does a timeScale of 0.
		return (_scene != GAME_SCENE.BATTLE_SCENE && _scene != GAME_SCENE.BOSS_SCENE) || Time.timeScale == 0;
	}

	/// <summary>
	/// ステージ選択のフェード後に呼ばれる
	/// </summary>
	public void GoToStageSetting() {
		StageFirstSetting(true);
	}

	public void StageFirstSetting(bool first) {
		// Reset so a new stage uses the normal victory manager.
		IsDarkKingVictory = false;
		_battleManager.StageFirstSetting(first);
	}

	public void StartVictory() {
		// The scene is set first, so Update starts calling VictoryMove from the next frame.
		SetScene(GAME_SCENE.VICTORY_SCENE);
		VictoryManagerBase.StartVictory();
	}

	public void NormalGameOver() {
		SetScene(GAME_SCENE.GAMEOVER_SCENE);
		VictoryManagerBase.NormalGameOver();
	}

	/// <summary>
	/// 戦闘を片付けてホームへ戻る
	/// </summary>
	public void InitMaterialAndGoHome() {
		_battleManager.EndBattle();
		// Reset after EndBattle so later calls go to the normal victory manager.
		IsDarkKingVictory = false;
		HomeIn();
	}

	/// <summary>
	/// 自分のデータをランキングへ送り、順位・人数・上位と周囲の一覧を受け取って保存する
	/// </summary>
	public void UpdateRankingData() {
		// Submit returns the server ID. It is saved as an int and sent back with the next submit.
		long id = RankingServer.Submit(SaveLoad.MySystemData.getID(), SaveLoad.GetUserName(), SaveLoad.MaterialData.GetScore(), SaveLoad.CalculationBattlePoint(), SaveLoad.RankingData.MakeRankingPartyText());
		SaveLoad.MySystemData.setID((int)id);
		SaveLoad.MySystemData.setRank((int)RankingServer.GetRank(id));
		SaveLoad.MySystemData.SetMaxUser(RankingServer.GetPlayerCount());
		SaveLoad.RankingData.SetTopRanking(ToRankingData(RankingServer.GetTopList(RANKING_NUM)));
		// Both lists are requested with RANKING_NUM (30). The around list is centered on this
		// player's ID.
		SaveLoad.RankingData.SetAroundRanking(ToRankingData(RankingServer.GetAroundList(id, RANKING_NUM)));
		SaveLoad.SaveSystem();
		_rankingSuccess = true;
	}

	static System.Collections.Generic.List<SaveLoad_Ranking.RankingData> ToRankingData(System.Collections.Generic.List<RankingServer.Entry> entries) {
		// Copies each server entry field by field into the save's ranking type.
		return entries.ConvertAll(e => new SaveLoad_Ranking.RankingData { Id = e.Id, Name = e.Name, Score = e.Score, BattlePower = e.BattlePower, Party = e.Party, Rank = e.Rank });
	}

	public bool GetRankingSuccess() {
		return _rankingSuccess;
	}

	/// <summary>
	/// デバッグ: ダミーのプレイヤーをランキングに加える
	/// </summary>
	public void StartTestAddRanking() {
		for (int i = 0; i < 10; i++) {
			// ID -1 is sent for these dummy players. The party text is three digits from 0 to 6,
			// because the int Range upper bound is exclusive.
			RankingServer.Submit(-1, Library.getRandomName(), Random.Range(0, 100000), Random.Range(0, 100000), "" + Random.Range(0, 7) + Random.Range(0, 7) + Random.Range(0, 7));
		}
		UpdateRankingData();
	}
}
