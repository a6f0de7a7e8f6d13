/*
 * Three buttons map to party slots 0, 1 and 2. A click plays the select sound and then sets one of
 * four animations at random on that slot's chara: wait, victory, victory loop or walk. An empty
 * slot, marked 100, is left alone.
 */
using UnityEngine;

public class YadoCharaAction : MonoBehaviour
{
    [SerializeField]
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;

    [SerializeField]
    private UIButton charaButton1;
    [SerializeField]
    private UIButton charaButton2;
    [SerializeField]
    private UIButton charaButton3;

    void Start()
    {
        charaButton1.onClick.Clear();
        charaButton1.onClick.Add(new EventDelegate(delegate ()
        {
            SelectAction(0);
        }));

        charaButton2.onClick.Clear();
        charaButton2.onClick.Add(new EventDelegate(delegate ()
        {
            SelectAction(1);
        }));

        charaButton3.onClick.Clear();
        charaButton3.onClick.Add(new EventDelegate(delegate ()
        {
            SelectAction(2);
        }));
    }

    void SelectAction(int index)
    {
        // The sound plays before the empty-slot check, so empty slots still click.
        SoundManager.main.Play(SoundManager.SOUND_TYPE.select );

        // Integer Range excludes 4, giving 0 to 3, one value per case below.
        int act = Random.Range(0, 4);

        int partyId = SaveLoad.Get_Party_List(index);
        if (partyId == 100)
        {
            return;
        }

        switch (act)
        {
            case 0:     // ë“ã@
                // The party id indexes CharaAnimeList directly, as UI_YADO does when it places the
                // charas.
                _uiCharacterAnimationMaker.CharaAnimeList[partyId].ChangeAnimation(animeBase.AnimeType.wait);
                break;
            case 1:     // è˘óò
                _uiCharacterAnimationMaker.CharaAnimeList[partyId].ChangeAnimation(animeBase.AnimeType.victory);
                break;
            case 2:     // è˘óòLoop
                _uiCharacterAnimationMaker.CharaAnimeList[partyId].ChangeAnimation(animeBase.AnimeType.victory_loop);
                break;
            case 3:     // ï‡çs
                _uiCharacterAnimationMaker.CharaAnimeList[partyId].ChangeAnimation(animeBase.AnimeType.walk);
                break;
        }
    }
}
