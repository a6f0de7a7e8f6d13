/*
 * Special item collection screen. A row of 20 place tabs selects which place's items fill a fixed
 * grid of icon slots. Tapping an icon shows its detail text, or a locked message if the item has
 * not been obtained. OnStart builds the tabs and slots once from template objects and wires the
 * buttons. OpenMove refreshes the icons and completion percentages and copies the current party
 * list, which other code can read and edit through GetNowPartyList and SetNowPartyList. The
 * parameter button opens the bonus summary dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SPECIAL_ITEM : UIBase
{
    [SerializeField]
    private UILabel TitleLabel;
    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private UIButton turnButton;

    [SerializeField]
    private ViewLabels itemKindOriginal;
    [SerializeField]
    private UIScrollView itemKindScroll;
    private List<ViewLabels> itemKindObjList = null;

    [SerializeField]
    private ViewLabels itemIconOriginal;
    [SerializeField]
    private UIScrollView itemIconScroll;
    private List<ViewLabels> itemIconObjList = null;

    [SerializeField]
    private UILabel detailLabel;

    [SerializeField]
    private UIButton ParameterButton;

    [SerializeField]
    private List<UILabel> uis;
    public static UI_SPECIAL_ITEM main;

    /// <summary>
    /// Stays null until the first OpenMove, so GetNowPartyList returns null before then.
    /// </summary>
    private List<int> nowPartyList = null;
    private SpecialItemDataBase specialItemDataBase = null;

    /// <summary>
    /// Starts at the enum's default value, so the first refresh shows the first place.
    /// </summary>
    SpecialItemBase.SPECIAL_ITEM_PLACE _selectItemPlace;

    /// <summary>
    /// Icon slots are created once. A place with more items than this shows only the first
    /// MAX_VIEW_ITEM of them.
    /// </summary>
    const int MAX_VIEW_ITEM = 15;
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        main = this;

        type = UIEnum.UI_TYPE.UI_SPECIAL_ITEM;

        turnButton.onClick.Clear();
        turnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            Close();
        }));

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            Close();
        }));

        ParameterButton.onClick.Clear();
        ParameterButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
			// The returned dialog is not kept. Closing it is left to the dialog's own OK button.
			MakeSpecialItemParameterWindow.MakeSpecialItemParameter();
        }));

        CreateSpecialItemIcons();
        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();
        detailLabel.text = string.Empty;
        uis[0].text = MsgMaster.GetMsgList("SpecialItemUI2");
    }
    public override void OpenMove()
    {
        base.OpenMove();
        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();
        // The values are copied into a new list, so SetNowPartyList changes this copy and not the
        // saved party list.
        nowPartyList = new List<int>();
        foreach (int item in SaveLoad.MySystemData.party_List)
        {
            nowPartyList.Add(item);
        }
    }

    public override void Close()
    {
        // Every close reopens UI_YADO, including the close that follows the turn button's own
        // UI_Open call.
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
        base.Close();
    }
    public List<int> GetNowPartyList()
    {
        return nowPartyList;
    }
    public void SetNowPartyList(int index,int id)
    {
        nowPartyList[index] = id;
    }

    void CreateSpecialItemIcons()
    {
        itemKindObjList = new List<ViewLabels>();
        // Twenty tabs, one per place. The index is used both into the name and sprite tables and
        // as the place enum value.
        for (int i = 0; i < 20; i++)
        {
            var label = Instantiate(itemKindOriginal);
            label.transform.parent = itemKindScroll.transform;
            label.transform.localScale = new Vector3(1, 1, 1);
            label.transform.localPosition = new Vector3(180 * i, 15, 0);
            label.labels[0].text = SpecialItemBase.ItemPlaceNameText[i];
            label.sprites[0].spriteName = SpecialItemBase.ItemPlaceNamePict[i];

            UIButton button = label.buttons[0];
            // The tab index is stored in the button name and parsed back in the handler, so each
            // handler knows which tab it belongs to.
            button.name = i.ToString();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
                int index = int.Parse(button.name);
                _selectItemPlace = (SpecialItemBase.SPECIAL_ITEM_PLACE)index;
                UpdateSpecialItemIcons();
            }));

            itemKindObjList.Add(label);
        }

        // The template is destroyed after cloning, so this method can only run once per screen
        // instance.
        Destroy(itemKindOriginal.gameObject);
        itemKindScroll.ResetPosition();



        itemIconObjList = new List<ViewLabels>();
        for (int i = 0; i < MAX_VIEW_ITEM; i++)
        {
            var label = Instantiate(itemIconOriginal);
            label.transform.parent = itemIconScroll.transform;
            label.transform.localScale = new Vector3(1, 1, 1);
            // Slots are laid out in three columns 180 apart, with rows going down from y=250. For
            // example, i=4 gives column 1 and row 1, so the slot sits at (0, 70).
            label.transform.localPosition = new Vector3(-180 + 180 * (i % 3), 250 - 180 * (i / 3), 0);

            itemIconObjList.Add(label);
        }

        Destroy(itemIconOriginal.gameObject);
    }
    void UpdateSpecialItemPlaceIcons()
    {
        // Percentages are truncated to whole numbers by the int cast.
        TitleLabel.text =  MsgMaster.GetMsgList("SpecialItemTitle") + (int)specialItemDataBase.GetAllItemPercent() + "%";
        for (int i = 0; i < 20; i++)
        {
            var percent = (int)specialItemDataBase.GetItemPlacePercent((SpecialItemBase.SPECIAL_ITEM_PLACE)i);
            itemKindObjList[i].labels[0].text = SpecialItemBase.ItemPlaceNameText[i].ToString() + "\n" + percent + "%";
			// Only places from index 13 onward change tint: black at 0%, white otherwise. Earlier
			// places keep the template's color.
			if(i >= 13){
				if(percent == 0){
					itemKindObjList[i].sprites[0].color = new Color(0,0,0);
				} else if(percent == 100){
					itemKindObjList[i].sprites[0].color = new Color(1,1,1);
				} else {
					itemKindObjList[i].sprites[0].color = new Color(1,1,1);
				}
			}
        }
    }
    void UpdateSpecialItemIcons()
    {
        itemIconScroll.ResetPosition();
        var itemDatas = specialItemDataBase.GetItemDataToPlace(_selectItemPlace);
        for (int i = 0; i < itemIconObjList.Count; i++)
        {
            // Slots beyond the place's item count are hidden.
            if (i >= itemDatas.Count)
            {
                itemIconObjList[i].gameObject.SetActive(false);
                continue;
            }
            itemIconObjList[i].gameObject.SetActive(true);
            var saveData = SaveLoad.MySystemData.GetSpecialItemToId(itemDatas[i].id);
            bool bFind = false;
            // An item counts as found only when its save entry exists and its level is at least 1.
            if (saveData != null && saveData.itemLevel >= 1)
            {
                bFind = true;
            }
            int itemPar = 0;
			if(saveData != null ){
				itemPar = saveData.itemPar;
			}
			int itemLevel = 0;
			if(bFind)
            {
				// The "+" suffix shows the level minus one. Level 1 shows the plain name and level
				// 3 shows "+2".
				itemLevel = saveData.itemLevel - 1;
			}
            if (bFind)
            {
				if(itemLevel >= 1){
					itemIconObjList[i].labels[0].text = itemDatas[i].GetName() + "+" + itemLevel;
				} else {
					itemIconObjList[i].labels[0].text = itemDatas[i].GetName();
				}
            }
            else
            {
                itemIconObjList[i].labels[0].text = "????";
            }
            itemIconObjList[i].sprites[0].spriteName = itemDatas[i].itemIcon;
            if (bFind)
            {
                itemIconObjList[i].sprites[0].color = new Color(1, 1, 1);
            }
            else
            {
                itemIconObjList[i].sprites[0].color = new Color(0.1f, 0.1f, 0.1f);
            }
            itemIconObjList[i].labels[1].text = itemPar.ToString() + "%";
            // The progress bar's x scale is the percentage divided by 100. For example, 40% gives
            // 0.4.
            itemIconObjList[i].sprites[1].transform.localScale = new Vector3(1 * (float)itemPar / 100.0f, 1, 1);

            UIButton button = itemIconObjList[i].buttons[0];
            // The handler is rebuilt on every refresh. It captures this refresh's item list and
            // re-reads the save data at click time, so the detail reflects the current unlock
            // state.
            button.name = i.ToString();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
                int index = int.Parse(button.name);
                var itemSaveData =SaveLoad.MySystemData.GetSpecialItemToId(itemDatas[index].id);
                if (itemSaveData == null || itemSaveData.itemLevel == 0)
                {
                    detailLabel.text = MsgMaster.GetMsgList("SpecialItemUI1");
                }
                else
                {
                    detailLabel.text = itemDatas[index].GetDetail(itemDatas[index]);
                }
            }));
        }
    }
}
