/*
 * Totals the bonuses of the player's owned special items. UpdateSpecialItemData clears every
 * value, walks the saved item list in SaveLoad.MySystemData, looks each item up in the database
 * given to the constructor and adds its power by item type. Items with charaKind NONE count for
 * every character and also for the matching All total; others count for one character only.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialItemStatus {

    /// <summary>
    /// All five arrays stay null until UpdateSpecialItemData first runs. After that each has one
    /// slot per character kind, indexed by the CHARA_KIND value.
    /// </summary>
    public float[] Powers{
        get; private set;
    }
    public long[] AddDamages {
        get; private set;
    }
    public float[] HPs {
        get; private set;
    }
    public float[] Slips {
        get; private set;
    }
    public float[] Exps {
        get; private set;
    }
    public float moneyUp { get; private set; }
    public float expAllUp { get; private set; }

    /// <summary>
    /// The All totals hold only NONE-kind bonuses, which are already added to every per-character
    /// slot, so adding an All value to a slot counts it twice.
    /// </summary>
    public float AllPower { get; private set; }
    public float AllHP { get; private set; }
    public long AllAddDamage { get; private set; }
    public float AllSlip { get; private set; }

    private SpecialItemDataBase database;

    public SpecialItemStatus(SpecialItemDataBase database)
    {
        this.database = database;
    }

    public void UpdateSpecialItemData(List<SpecialItemBase> itemDatas)
    {
        // Arrays are reallocated and totals zeroed, so calling again recomputes rather than adds.
        int size = (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX;

        Powers = new float[size];
        AddDamages = new long[size];
        HPs = new float[size];
        Slips = new float[size];
        Exps = new float[size];
        moneyUp = 0;
        expAllUp = 0;
        AllPower = 0;
        AllHP = 0;
        AllAddDamage = 0;
        AllSlip = 0;


        for (int index = 0; index < SaveLoad.MySystemData.GetSpecialItemDataMax(); index++)
        {
            Save_SpecialItemStatus save_Status = SaveLoad.MySystemData.GetSpecialItemToIndex(index);
            // Empty slots, items below level 1 and ids the database doesn't know add nothing.
            if (save_Status != null && save_Status.itemLevel >= 1) {
                SpecialItemBase data = database.GetItemData(save_Status.id);
                if (data == null) {
                    continue;
                }
                float power = database.GetSpecialItemPower(data.id);
                switch (data.specialItemType) {
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.ATTACK_UP:
                        // Example: a NONE item of power 0.1 and one for character 2 of power 0.2
                        // leave Powers[2] at 0.3, every other slot at 0.1 and AllPower at 0.1.
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for(int charaIndex = 0; charaIndex < Powers.Length; charaIndex++) {
                                Powers[charaIndex] += power;
                            }

                            AllPower += power;

                        } else {
                            // The item's kind indexes the arrays directly, so it must be below
                            // CHARA_MAX.
                            Powers[(int)data.charaKind] += power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.TIME_UP:
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int charaIndex = 0; charaIndex < HPs.Length; charaIndex++) {
                                HPs[charaIndex] += power;
                            }

                            AllHP += power;
                        } else {
                            HPs[(int)data.charaKind] += power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.MONEY_UP:
                        // Money has no per-character form; any charaKind on the item is ignored.
                        moneyUp += power;
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.EXP_UP:
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int charaIndex = 0; charaIndex < Exps.Length; charaIndex++) {
                                Exps[charaIndex] += power;
                            }
                            expAllUp += power;
                        } else {
                            Exps[(int)data.charaKind] += power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.DAMAGE_ADD:
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int charaIndex = 0; charaIndex < AddDamages.Length; charaIndex++) {
                                // Power is truncated per item: two items of 2.9 add 2 each, giving
                                // 4, not 5.
                                AddDamages[charaIndex] += (long)power;
                            }

                            AllAddDamage += (long)power;
                        } else {
                            AddDamages[(int)data.charaKind] += (long)power;
                        }
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.CRITICAL_UP:
                        // Critical items are read but change no value here.
                        break;
                    case SpecialItemBase.SPECIAL_ITEM_TYPE.SLIP:
                        if (data.charaKind == SkillStatusFixingManager.CHARA_KIND.NONE) {
                            for (int charaIndex = 0; charaIndex < Powers.Length; charaIndex++) {
                                Slips[charaIndex] += power;
                            }

                            AllSlip += power;
                        } else {
                            Slips[(int)data.charaKind] += power;
                        }
                        break;
                }
            }
        }
    }
}
