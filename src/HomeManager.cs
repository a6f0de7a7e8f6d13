/// <summary>
/// ホーム(拠点)で使うマスターデータ。UIManager.GetHomeManager() が一つ持つ
/// </summary>
public class HomeManager {

	//プライベートホームと城ガチャのドロップ (宝箱の種類ごと)
	public HomeDropMaster HomeDropMasterData { get; private set; }

	public HomeManager() {
		HomeDropMasterData = new HomeDropMaster();
		HomeDropMasterData.Loading();
	}
}
