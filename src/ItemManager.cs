/*
 * Pools 100 ItemMove pieces and spawns coin or crystal pieces from them, splitting an amount
 * across the free pieces. AllMoney and AllCristal hold value that has been spawned or recorded but
 * not yet collected. createItem or SettingWaitMaterial adds to them. Each piece subtracts its own
 * value through MoneyDel or CristalDel when it reaches its move point, and createItem subtracts
 * whatever it could not place. SettingWaitMaterial records amounts first, and CreateWaitMaterial
 * later spawns their pieces in one batch. Start must run before createItem, since it builds the
 * pool and sets the instance that getInstance returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, so getInstance returns null until then.
	/// </summary>
	static ItemManager main;
	[SerializeField]
	private ItemMove itemOriginal;

	[SerializeField]
	private GameObject CoinMovePoint; //コイン移動先
	[SerializeField]
	private GameObject ItemMovePoint; //クリスタル移動先

	private List<ItemMove> items;
	public int AllMoney;
	public int AllCristal;
	
	private const int MAX_ITEM = 100;
	private bool isStop;

	// Use this for initialization
	void Start () {

		items = new List<ItemMove>();
		main = this;

		// Every piece starts inactive, and activeSelf false is what marks a free slot in the pool.
		for( int i = 0; i < MAX_ITEM; i++ ){
			ItemMove item = Instantiate(itemOriginal);
			item.setErase();
			item.transform.parent = transform;
			items.Add(item);
		}

	}

	//本体取得
	public static ItemManager getInstance(){
		return main;
	}

	/// <summary>
	/// コイン生成
	/// </summary>
	/// <param name="point">生成位置</param>
	/// <param name="val">コイン数</param>
	public void createItem(Vector3 point,int val,ItemMove.ITEM_TYPE type,bool notAddAllMoney = false){

		if (val == 0) {
			return;
		}

		//======総所持金やクリスタルを足して保存しておく=====
		if (notAddAllMoney == false) {
			switch (type) {
				case ItemMove.ITEM_TYPE.GOLD:
					AllMoney += val;
					break;
				case ItemMove.ITEM_TYPE.CRISTAL:
					AllCristal += val;	
					break;	
			}
		}

		//最初にQTEコインとドロップ用のＩＴＥＭ分を量産しておく
		int count = 3 + Library.getRandomInt(0, 3);
		if (val >= 10000) {
			count += 4;
		}
		if (val >= 50000) {
			count += 4;
		}
		int item_count = 0;
		for (int i = 0; i < MAX_ITEM; i++) {
			if (items [i].gameObject.activeSelf == false) {					
				int temp_val = val;
				switch (type) {
				case ItemMove.ITEM_TYPE.GOLD:
					//最後の枠には残りをすべて入れる
					if (i < MAX_ITEM - 1 && item_count < count) {
						item_count += 1;
						if (val >= 10) {
							temp_val = val / 2 + Library.getRandomInt(-val / 3, val / 3);
						}
					}
					break;
				case ItemMove.ITEM_TYPE.CRISTAL:
					//クリスタルの最減放り出し処理
					if (temp_val >= MAX_ITEM) {
						temp_val = MAX_ITEM;
					}else{
						temp_val = 1;
					}
					break;
				}
				items [i].create (point, temp_val, type);				
				val -= temp_val;

				if (val <= 0) {
					break;
				}
			}
		}


		//あふれた分は総数からひく------------------------
		if (val >= 0) {
			Library.LogNumber("OverMoney" + val, (int)Library.DEBUGKIND.CANCOLLIDER);	
			switch (type) {
				case ItemMove.ITEM_TYPE.GOLD:
					MoneyDel (val);
				    break;
				case ItemMove.ITEM_TYPE.CRISTAL:
					CristalDel (val);
					break;
				}
		}
	}

	/// <summary>
	/// 総所持金から引く
	/// </summary>
	/// <param name="money">引くコイン数</param>
	public void MoneyDel(int money) {
		AllMoney -= money;
	}

	/// <summary>
	/// クリスタル総数から引く
	/// </summary>
	/// <param name="money">引くクリスタル数</param>
	public void CristalDel(int money) {
		AllCristal -= money;
	}

	/// <summary>
	/// コイン移動先取得
	/// </summary>
	/// <returns>The coin move point.</returns>
	public Vector3 GetCoinMovePoint(){
		return CoinMovePoint.transform.localPosition;
	}

	/// <summary>
	/// クリスタル移動先取得
	/// </summary>
	/// <returns>The cristal move point.</returns>
	public Vector3 GetCristalMovePoint(){
		return ItemMovePoint.transform.localPosition;
	}

	public bool isItemAllDelete(){
		
		for( int i = 0; i < items.Count; i++ ){
			if( items[i].gameObject.activeSelf == true ){
				return false;
			}
		}

		return true;	
	}

	/// <summary>
	/// Returns active pieces within 100 units of point. Vector2.Distance drops z, so only x and y
	/// count.
	/// </summary>
	public List<ItemMove> getItemsNears(Vector3 point){
	
		float distance = 100;

		List<ItemMove> items_tmp = new List<ItemMove>();

		for( int i = 0; i < items.Count; i++ ){

			if( items[i].gameObject.activeSelf == false ){
				continue;
			}

			if( Vector2.Distance(point,items[i].transform.position) <= distance ){
				items_tmp.Add(items[i]);
			}
		}
	
		return items_tmp;
	}


	/// <summary>
	/// 戦闘終了用の特殊ビルド----------------------
	/// </summary>
	/// <param name="val">金額</param>
	/// <param name="type">タイプ</param>
	public void SettingWaitMaterial(int val, ItemMove.ITEM_TYPE type) {
		switch (type) {
			case ItemMove.ITEM_TYPE.GOLD:
				AllMoney += val;
			break;
			case ItemMove.ITEM_TYPE.CRISTAL:
				AllCristal += val;	
			break;	
		}
	}
	
	/// <summary>
	/// 戦闘終了用の特殊ビルド
	/// </summary>
	/// <param name="type">タイプ</param>
	public void CreateWaitMaterial(ItemMove.ITEM_TYPE type) {
		switch (type) {
			case ItemMove.ITEM_TYPE.GOLD:
				if (AllMoney >= 1){
					// notAddAllMoney is true because SettingWaitMaterial has already counted this
					// amount.
					getInstance().createItem(Vector3.zero,AllMoney,ItemMove.ITEM_TYPE.GOLD, true);
				}
				break;
			case ItemMove.ITEM_TYPE.CRISTAL:
				if (AllCristal >= 1){
					getInstance().createItem(Vector3.zero,AllCristal,ItemMove.ITEM_TYPE.CRISTAL, true);
				}
				break;
		}
	}
	
}
