/*
 * Drives one pooled coin or crystal piece through a state machine in Update. The piece bursts from
 * its spawn point along a random arc and falls. It then waits about a second and flies along an
 * iTween path to the move point that ItemManager gives for its type. create sets its value, type,
 * sprite and scale and activates it, while setErase resets the state and deactivates it. On
 * arrival the piece subtracts the value it was created with from ItemManager's pending total and
 * returns itself to the pool. setTreasureItemGet shortens the wait of a landed piece.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour {

	[SerializeField]
	private GameObject Sparkle;

	private ItemMove.ITEM_TYPE itemType;
	public enum ITEM_TYPE{
		GOLD, //ゴールド
		CRISTAL, //結晶
	}

	//アニメーション
	private tk2dSprite coinSprite;

	//シーン
	private int scene = 0;
	//コイン枚数
	private int coinVal = 1;
	//飛行力(XとYで放物線を生成する)
	private Vector3 FlyPower = new Vector3();
	//飛び出す座点
	private float firstY;
	//移動時間
	private float timer = 0;
	//右に動かす
	private bool rightMove = false;
	//消えるまでの時間
	private float deleteTimer = 0;
	//移動先
	private Vector3 TargetPoint = new Vector3();
	//点滅
	private float FlickeringlyTime;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		// timer serves states 1 and 3 and is reset when the fall ends, so state 3 measures its
		// wait from landing.
		timer += Time.deltaTime;
	
		switch(scene){
		case 0: //=========飛び出す位置を決める=============
			
			//移動先
			switch(itemType){
			case ITEM_TYPE.GOLD:
				TargetPoint = ItemManager.getInstance().GetCoinMovePoint();			
				break;
			case ITEM_TYPE.CRISTAL:
				TargetPoint = ItemManager.getInstance().GetCristalMovePoint();
				break;
			}
			
			//左右
			if(UnityEngine.Random.Range(0,2) == 0){
				rightMove = false;
			}
			else{
				rightMove = true;
			}

			scene++;
			
			float power_x = 0;
			float power_y = 0;
			float power_y2 = 40;
			
			power_x = UnityEngine.Random.Range(0.2f,1.25f);
			power_y = UnityEngine.Random.Range(0.2f,1.25f);			
			// Integer Range excludes its maximum, so firstY is shifted by -100 to 99 from the
			// start height. State 1 ends once the piece is 50 below firstY.
			power_y2 = (float)UnityEngine.Random.Range(-100,100);			

			FlyPower.Set(power_x,power_y,-10.0f);
			
			firstY = transform.localPosition.y + power_y2;

			break;
		case 1: //=========飛び出した=============
			
			//XだけXの力を弱める
			if( FlyPower.x > 0 ){
				FlyPower.x -= Time.deltaTime*1.0f;
				if( FlyPower.x <= 0 ){
					FlyPower.x = 0;
				}
			}
			
			FlyPower.y -= Time.deltaTime*5;
			
			Vector3 position = transform.localPosition;
			
			//左右
			if( rightMove == true ){
				position.x += FlyPower.x*300 * Time.deltaTime;
			}
			else{
				position.x -= FlyPower.x*300 * Time.deltaTime ;
			}
		
			//上に飛ぶ----
			position.y += FlyPower.y*500 * Time.deltaTime;

			//下降完了＝＝＝
			if( position.y <= firstY - 50 ){			
				scene++;
				timer = 0;
			}
		
			transform.localPosition = position;
			
			break;
		case 2:
			//回収待ち
			scene++;
			break;
		case 3:

			//1.0秒以上で移動開始
			if( timer >= 1){

				// The path bends through a point randomly offset from the target before ending on
				// it.
				Vector3[] array = new Vector3[2];

				//中間地点
				var centerPoint = TargetPoint;
				centerPoint.x += UnityEngine.Random.Range(0.0105f,-200.205f);
				centerPoint.y += UnityEngine.Random.Range(-0.205f,100.105f);
				array[0] = centerPoint;

				array[1] = TargetPoint;

				//移動------
				iTween.MoveTo(gameObject, iTween.Hash("path", array, "time", 1.75f,"easeType",iTween.EaseType.linear) );
				iTween.RotateTo (gameObject, iTween.Hash ("z", 1080, "time", 2.5f, "easetype", iTween.EaseType.linear));
						
				scene++;
				timer = 0;
			}
	
		    break;

		case 4:
			//移動先に着いた場合
			var distance = Vector3.Distance(TargetPoint,transform.localPosition);
			
			//消える距離---------
			if( distance <= 40.05f ){

				//止める
				iTween.Stop(this.gameObject);
				iTween.Init(this.gameObject);	
			
				//お金----
				if(itemType == ITEM_TYPE.GOLD){				
					SoundManager.main.Play( SoundManager.SOUND_TYPE.point,false,1,0.8f); //サウンド再生
					// The piece's value leaves the pending total only now, once it has been
					// collected.
					ItemManager.getInstance().MoneyDel( GetVal() );									
				}
				else if(itemType == ITEM_TYPE.CRISTAL){
					SoundManager.main.Play( SoundManager.SOUND_TYPE.congratulations,false,1,0.8f); //サウンド再生
					ItemManager.getInstance().CristalDel( GetVal() );

				}
				
				setErase();
				
			}
			break;
		}				
	}

	/**=============================
	 * 宝箱を開けた後のアイテムの動きの指定
	 */
	public void setTreasureItemGet() {
		// Scene 2 lasts one frame; the landed piece waits for collection in scene 3.
		if (scene == 2 || scene == 3) {
			scene = 3;
			// Restores full opacity, which FlickeringlyMove can set to zero.
			coinSprite.color = new Color (1,1,1,1);
			// Moving the timer up to 0.35 shortens the one-second wait before the flight.
			timer = System.Math.Max(timer, 0.35f);
			SoundManager.main.Play( SoundManager.SOUND_TYPE.select,false,1,0.8f); //サウンド再生
			iTween.ShakePosition(gameObject, iTween.Hash("x",10.5f, "y",10.5f, "time",0.3f));
		}

	}

	public ITEM_TYPE getType(){
		return itemType;
	}

	public int GetVal(){
		return coinVal;
	}

	//生成
	public void create(Vector3 point,int val,ITEM_TYPE type){

		itemType = type;

		// The sprite is looked up on every create, since setTreasureItemGet uses coinSprite and
		// needs it set.
		coinSprite = GetComponent<tk2dSprite>();
		coinSprite.color = new Color(1,1,1,1);
		
		transform.localPosition = point;
		
		gameObject.SetActive(true);
		
		//点数------
		coinVal = val;
		
		float size = 1f;

		Sparkle.gameObject.SetActive(false);

		if( type == ITEM_TYPE.GOLD ){
			bool sparkle = false;
			
			// Gold tiers by value. For example, 3 shows money1 at 0.2 scale, 750 shows money3 at
			// 0.5 with the sparkle, and 20000 shows money3 at 2.0 with the sparkle.
			if( val <= 5 ){
				//アニメーションを変更
				size = 0.2f;					
				coinSprite.SetSprite("money1");
			}else if( val <= 10 ){
				size = 0.5f;
				coinSprite.SetSprite("money1");
			}else if( val <= 100 ){
				size = 0.5f;
				coinSprite.SetSprite("money2");
			}else if( val <= 500 ){
				size = 1f;
				coinSprite.SetSprite("money2");
			}else if( val <= 1000 ){
				coinSprite.SetSprite("money3");
				size = 0.5f;
				sparkle = true;
			}else if( val <= 10000 ){
				coinSprite.SetSprite("money3");
				size = 1f;
				sparkle = true;
			}else{
				coinSprite.SetSprite("money3");
				size = 2f;
				sparkle = true;
			}
			
			if( sparkle ){
				Sparkle.gameObject.SetActive(true);
			}
		}
		else if( type == ITEM_TYPE.CRISTAL ){
			//クリスタルの場合---------
			Sparkle.gameObject.SetActive(true);
			
			coinSprite.SetSprite("cristal"); //クリスタル
			
			// The 100-unit pieces from ItemManager's crystal split show three times larger than
			// the single ones.
			if( val >= 100 ){
				size = 3f; //クリスタルが規定数超えればサイズ変更
			}
			else{
				size = 1f;
			}
		}
		
		Vector3 localScale = new Vector3(size,size,size);
		transform.localScale = localScale;
	}

	//消滅
	public void setErase(){
		// Resetting scene to 0 makes the next create start with a fresh launch in Update.
		scene = 0;
		gameObject.SetActive(false);
	}

	private void FlickeringlyMove()
	{
		// Alternates opacity: fully opaque for the first 0.1 s, transparent until 0.2 s, then the
		// cycle restarts.
		FlickeringlyTime += Time.deltaTime;
		
		if (FlickeringlyTime <= 0.1f) {
			coinSprite.color = new Color (1, 1, 1, 1);
		} else if (FlickeringlyTime <= 0.2f) {
			coinSprite.color = new Color (1, 1, 1, 0);
		} else {
			FlickeringlyTime = 0;
		}
	}

}
