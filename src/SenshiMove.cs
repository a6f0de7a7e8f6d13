/*
 * Character subclass that turns the executing skill value, status.skillBitNow, into movement,
 * animation and charge effects. AttackSkill chooses how to approach before the base attack runs,
 * and goAction picks the starting animation. For SMASH and RASH, goAction starts a charge, and
 * when the charge ends EndCharge swaps in the release animation. Targeting is set to the nearest
 * enemy.
 */
using UnityEngine;

public class SenshiMove : CharaBase
{
    private enum AnimeSenshiType
    {
        slash,
        tomahawk,
        smash,
        rash,
        stone,
        powerSave,
        powerSaveW,
        Skill4,
        Num,
    }
    /// <summary>
    /// Each constant is a single bit, but the switches compare whole values, so only a skillBitNow
    /// equal to one of them selects a case.
    /// </summary>
    private const int NORMAL_SLASH = 1;
    private const int TOMAHAWK = 2;
    private const int SMASH = 4;
    private const int RASH = 8;
    private const int MALUTI = 16;
    private const int STONE = 32;

    /// <summary>
    /// The index is parsed as a numeric string into AnimeSenshiType and its name is returned, e.g.
    /// 2 gives smash.
    /// </summary>
    public override string getSkillAnime(int index)
    {
        return ((AnimeSenshiType)System.Enum.Parse(typeof(AnimeSenshiType), index.ToString())).ToString();
    }
    
    public override void onStart()
    {
        // base.onStart runs first; then this kind's skill data and nearest-enemy targeting are
        // set.
        base.onStart();
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_SENSHI);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
    }

    public override void AttackSkill()
    {
        // The four melee skills each set a close-in distance, from 120 for NORMAL_SLASH to 220 for
        // TOMAHAWK, before Infighting.
        switch (status.skillBitNow)
        {
            case NORMAL_SLASH:
                setTargetInfightDistance(120);
                Infighting();
                break;

            case TOMAHAWK:
                setTargetInfightDistance(220);
                Infighting();
                break;

            case SMASH:
                setTargetInfightDistance(200);
                Infighting();
                break;

            case RASH:
                setTargetInfightDistance(150);
                Infighting();
                break;
        }
        // MALUTI and STONE move to the fixed point (-245, 0) instead of closing in.
        if (status.skillBitNow == MALUTI || status.skillBitNow == STONE)
        {
            setTargetMovePoint(new Vector3(-245f, 0));
            startMoveTargetPoint();
        }
        base.AttackSkill();
    }

    public override void goAction()
    {
        switch (status.skillBitNow)
        {
            case NORMAL_SLASH:
                setAnime(AnimeSenshiType.slash);
                break;

            case TOMAHAWK:
                setAnime(AnimeSenshiType.tomahawk);
                break;

            // SMASH and RASH first play a charge animation with a sound and an aura; RASH charges
            // twice as long, 1 against 0.5, with a deeper red.
            case SMASH:
                setAnime(AnimeSenshiType.powerSave);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
                AuraCreate(new Color(1f, 0.5f, 0.5f));
                SetChargeTimer(0.5f);
                break;

            case RASH:
                setAnime(AnimeSenshiType.powerSaveW);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
                AuraCreate(new Color(1f, 0.3f, 0.3f));
                SetChargeTimer(1f);

                break;

            case MALUTI:
                setAnime(AnimeSenshiType.Skill4);
                break;

            case STONE:
                setAnime(AnimeSenshiType.stone);
                break;
        }
        base.goAction();
    }

    /// <summary>
    /// Runs the base handling first, then replaces the charge animation with the release animation
    /// for SMASH or RASH; other skills are left unchanged.
    /// </summary>
    protected override void EndCharge()
    {
        base.EndCharge();
        switch (status.skillBitNow)
        {
            case SMASH:
                setAnime(AnimeSenshiType.smash);
                break;

            case RASH:
                setAnime(AnimeSenshiType.rash);
                break;
        }
    }
}
