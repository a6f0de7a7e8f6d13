/*
 * Shows the items gained from a result, using GetMaxItem icons cloned once from a hidden template
 * in OnStart. Each OpenMove reads the item list from the UI manager, fills or hides each icon,
 * shows a power-up note when the special item check reports a difference, and selects the first
 * item. Icon buttons keep their index in their name and call UpdateDetail, which moves the
 * highlight and writes the selected item's name and detail. Subclasses change the icon count and
 * layout by overriding GetMaxItem.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテム獲得成功のUI
/// </summary>
public class UI_ItemResult : UIBase
{
  
    public static UI_ItemResult main;

    [SerializeField]
    private GameObject mainObj;

    [SerializeField]
    private ViewLabels OriginalItemIcon;

    [SerializeField]
    private GameObject ItemResultWindow;

    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UILabel detailLabel;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private GameObject DetailScroll;

    [SerializeField]
    private UILabel DetailMsg;
    [SerializeField]
    private List<UILabel> Uis;

    /// <summary>
    /// Clones made in OnStart, one per slot; their indexes match itemList, and slots past the end
    /// of the list are hidden.
    /// </summary>
    protected List<ViewLabels> ItemIcons;

    private List<StockItemResult.ItemResultBase> itemList;

    /// <summary>
    /// Index into itemList of the item shown in the detail area; it is reset to 0 on each opening.
    /// </summary>
    private int nowIndex;
    

    /// <summary>
    /// 開始
    /// </summary>
    /// <param name="manager">Manager.</param>
    public override void OnStart(UIManager manager)
    {
        main = this;
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT;

        closeButton.onClick.Clear();
        closeButton.onClick.Add(new EventDelegate(() =>
        {
            Close();
        }));

        ItemIcons = new List<ViewLabels>();
        OriginalItemIcon.gameObject.SetActive(false);
        // GetMaxItem is virtual, so a subclass's count applies here; with the base count of 3 the
        // x positions are -200, 0 and 200.
        for (int i = 0; i < GetMaxItem(); i++)
        {
            ViewLabels itemIcon = ViewLabels.Instantiate(OriginalItemIcon);
            itemIcon.transform.parent = ItemResultWindow.transform;
            itemIcon.transform.localScale = new Vector3(1, 1, 1);
            itemIcon.transform.localPosition = new Vector3(-200 + 200 * i, 0);
            ItemIcons.Add(itemIcon);
        }

        Uis[0].text = MsgMaster.GetMsgList("ItemResultTitle");
        Uis[1].text = MsgMaster.GetMsgList("ItemResultUI1");


    }

    public override void OpenMove()
    {
        nowIndex = 0;

        mainObj.transform.localScale = new Vector3(1, 1f, 1);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations);

        // The list is fetched from the UI manager on every opening, so the screen shows whatever
        // was stored before it opened.
        itemList = uiManager.GetItemResultData();

        if(MakeSpecialItemParameterWindow.IsDifferenceSpecialItem())
        {
            DetailScroll.gameObject.SetActive(true);
            DetailMsg.text = MakeSpecialItemParameterWindow.MakeDifferenceItemPowerUpMsg();
        }
        else
        {
            DetailScroll.gameObject.SetActive(false);
        }
        
        for(int i=0;i< GetMaxItem();i++)
        {
            ViewLabels itemIcon = ItemIcons[i];

            if(itemList.Count> i)
            {
                StockItemResult.ItemResultBase item = itemList[i];

                // 特殊アイテムのデータを取得
                SpecialItemBase specialItem = GameManager.getInstance().specialItemDataBase.GetItemData(item.itemId);

                itemIcon.gameObject.SetActive(true);
                itemIcon.sprites[0].spriteName = item.charaIconName;
                switch (item.kind)
                {
                    // ゴールドかクリスタル
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_GOLD:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_CRISTAL:
                        itemIcon.labels[0].text = item.itemVal.ToString();
                        // Gold and crystal show only their amount, and the New badge in labels[1]
                        // is hidden.
                        itemIcon.labels[1].gameObject.SetActive(false);
                        break;

                    // スキルか鍵か特殊アイテム
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_KEY:
                    case TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL:

                        // Skill and key items carry their rank in itemId, while special items take
                        // it from their database entry.
                        int rank = 0;
                        if (item.kind != TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL)
                        {
                            //スキル
                            rank = item.itemId;
                        }
                        else
                        {
                            //特殊アイテム
                            rank = specialItem.Rank;
                        }

                        string text = SpecialItemBase.MakeRankColor(rank);
                        // Rank is zero-based, so rank 0 displays ★1 and rank 4 displays ★5.
                        text = text + "★" + (rank + 1);

                        itemIcon.labels[0].text = text;

                        // 新規ならNewをつける
                        if (item.isNewDrop)
                        {
                            itemIcon.labels[1].gameObject.SetActive(true);

                            // Rank5以上のアイテムならVib
                            if (rank >= 4)
                            {
                                Handheld.Vibrate();
                            }
                        }
                        else
                        {
                            itemIcon.labels[1].gameObject.SetActive(false);
                        }
                        break;
                }

                UIButton button = itemIcon.buttons[0];

                // The index is stored in the button's name because the click handler parses it
                // back to set nowIndex.
                button.name = i.ToString();
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(() =>
                {
                    nowIndex = int.Parse(button.name);
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                    UpdateDetail();
                }));

            }
            else
            {
                itemIcon.gameObject.SetActive(false);
            }
        }

        // This always shows the first item's details, so itemList must not be empty here.
        UpdateDetail();

        base.OpenMove();


    }

    private void UpdateDetail()
    {
        for (int i = 0; i < GetMaxItem(); i++)
        {
            bool isSelected = false;

            if (nowIndex == i)
            {
                isSelected = true;
            }

            // objs[0] marks the selection, and only the icon at nowIndex keeps it on.
            ItemIcons[i].objs[0].gameObject.SetActive(isSelected);
        }

        nameLabel.text = itemList[nowIndex].nameMsg;
        // [000000] is an NGUI color tag that draws the detail text in black.
        detailLabel.text = "[000000]" + itemList[nowIndex].detailMsg;




    }
    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Sets the number of icon slots; the gacha subclass returns 10.
    /// </summary>
    protected virtual int GetMaxItem()
    {
        return 3;
    }
}
