/*
 * Polls save state every frame and shows the shuffle action only while a special shuffle reset is
 * allowed and no random stage is playable.
 */
using UnityEngine;

public class  UIStageSelShuffleActionManager : MonoBehaviour {

	[SerializeField]
	private GameObject ShuffleAction;

	[SerializeField]
	private GameObject TutorialObject;

	// Use this for initialization
	void Start () {
		ShuffleAction.gameObject.SetActive(false);
		TutorialObject.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if((SaveLoad.IsOK_ResetSpecialShuffle () == true) && (GameManager.getInstance().stageDataSaveLoad.IsOkPlayRandomStage() == false))
		{
			ShuffleAction.gameObject.SetActive (true);
			// A zero shuffle count turns the hint on, but Update never turns it off, so it stays
			// up until TutorialReset.
			if(SaveLoad.MySaveLoadRecode.GetQuestShuffle () == 0){
				TutorialObject.gameObject.SetActive(true);
			}
		}
		else
		{
			ShuffleAction.gameObject.SetActive (false);	
		}
	}

	public void TutorialReset()
	{
		TutorialObject.gameObject.SetActive(false);
	}
}
