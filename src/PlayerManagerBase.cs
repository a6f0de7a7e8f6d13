/*
 * Base for the party manager: it holds the party slots, the character prefabs loaded from
 * Resources, and a GameManager that is fetched lazily. Awake calls the virtual startSetting before
 * caching the GameManager, so subclasses can extend setup there.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManagerBase : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    public CharaBase[] Players;
	[HideInInspector]
	[SerializeField]
    public List<CharaBase> PlayerOriginals;
	protected GameManager gameManager;
	
	// Use this for initialization
	void Awake () 
	{
        startSetting();
		gameManager = GameManager.getInstance();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Fetches the GameManager on first use if the lookup in Awake found none.
	/// </summary>
	protected GameManager GetGameManager()
	{
		if (gameManager == null)
		{
			gameManager = GameManager.getInstance();
		}
		return gameManager;
	}

    public virtual void startSetting()
    {
        Players = new CharaBase[SaveLoad.PARTY_CHAR];
        PlayerOriginals = new List<CharaBase>();

        // Prefab n is loaded from Character/ plus the name of CHARA_KIND n, so the list order
        // matches the kind values.
        for (int lp = 0; lp < 7; lp++)
        {
            SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)lp;
            string path = "Character/" + kind.ToString();
            GameObject obj = Resources.Load(path) as GameObject;
            PlayerOriginals.Add(obj.GetComponent<CharaBase>()); // プレイヤー設定
        }
    }
}
