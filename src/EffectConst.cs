/// <summary>
/// Shared constants for the effect system: the list of effect types, the per-type pool caps
/// EffectManager reads, and two small enums for who creates an effect and what it hits.
/// </summary>
public class EffectConst {
    /// <summary>
    /// Each name is also the prefab's asset name, loaded from Resources under Effect/. Each number
    /// indexes both EffectMax and the manager's pool lists, so values must run 0, 1, 2 and so on
    /// with no gaps.
    /// </summary>
    public enum EFFECT_TYPE {
        Lightning = 0,
        LightningHit = 1,
        Slash = 2,
        SlashCross = 3,
        SlashTrain = 4,
        SlashLine = 5,
        SlashLineSP = 6,
        SlashShot = 7,
        Charge = 8,
        CrossSlash = 9,
        DamageNum = 10,
        Impuct = 11,
        ImpuctLine = 12,
        Vision = 13,
        BossDeadBom = 14,
        Bom = 15,
        LvUp = 16,
        SkillLvUp = 17,
        Ground = 18,
        GroundSmale = 19,
        FrostShot = 20,
        FrostBaria = 21,
        FrostBreath = 22,
        FrostFlare = 23,
        FreezeCloud = 24,
        Hadou = 25,
        HadouSmale = 26,
        HadouUpper = 27,
        Tornado = 28,
        Aura = 29,
        HitImpact = 30,
        EarthShot = 31,
        Freeze = 32,
        Icicle = 33,
        MagicSacle = 34,
        FrostBirst = 35,
        FreezeBarn = 36,
        Flash = 37,
        SkillSerihu = 38,
        BossSerihu = 39,
        SkillAwakening = 40,
        LanceThrown = 41,
        PowerLanceThrown = 42,
        LanceSpecialBefore = 43,
        LanceSpecialShot = 44,
        FireBreath = 45,
        FireDead = 46,
        SpecialPichan = 47,
        DoramuThrown = 48,
        DoramuBom = 49,
        OilShock = 50,
        UnderFireBreath = 51,
        FireBreathSkill3 = 52,
        AxShot = 53,
        SpecialStop = 54,
        /// <summary>
        /// Num is the type count, 55, not an effect. Keep it last, since loops up to it build one
        /// prefab slot and one pool per type.
        /// </summary>
        Num,
    }

    /// <summary>
    /// Most live copies EffectCreate keeps per type, read by position, so a new type needs its
    /// entry at the matching place. Example: DamageNum allows 35, and a 36th request while all 35
    /// are active restarts the first copy instead of making another.
    /// </summary>
    public static int[] EffectMax = new int[]
{
            7,      // Lightning,
            4,      // LightningHit,
            5,      // Slash,
            1,      // SlashCross,
            1,      // SlashTrain,
            10,     // SlashLine,
            1,      //SlashLineSP,
            5,      // SlashShot,
            1,      // Charge,
            3,      // CrossSlash,
            35,     // DamageNum,
            15,     // Impuct,
            8,      // ImpuctLine,
            15,     // Vision,
            2,      // BossDeadBom,
            10,     // Bom,
            3,      // LvUp,
            3,      // SkillLvUp,
            6,      // Ground,
            6,      // GroundSmale,
            5,      // FrostShot,
            6,      // FrostBaria,
            1,      // FrostBreath,
            1,      // FrostFlare,
            1,      // FreezeCloud,
            1,      // Hadou,
            10,      // HadouSmale,
            1,      // HadouUpper,
            2,      // Tornado,
            4,     // Aura,
            10,     // HitImpact,
            10,     // EarthShot
            15,     // Freeze
            1,     // Icicle
            1,     // MagicSacle
            15,      // FrostBirst
            1,      // FreezeBarn,
            10,      // Flash,
            3,      // SkillSerihu,
            1,      // BossSerihu,
            5,      // SkillAwakening,
            12,     // LanceThrown,
            1,     // PowerLanceThrown,
            1,     // LanceSpecialBefore,
            4,     // LanceSpecialShot,
            1,     // FireBreath,
            10,     // FireDead,
            1,     // SpecialPichan
            6,     // DoramuThrown
            6,     // DoramuBom
            1,     // OilShock
            1,     // UnderFireBreath
            1,     // FireBreathSkill3
            10,      //AxShot
            1,      //SpecialStop
};

    public static int Effect_MAX_One = 25;



    public enum EFFECT_CREATE_TYPE {
        None = 0,
        My,
        Enemy
    };

    public enum EFFECT_HIT_TARGET {
        HIT_TARGET_PLATER = 0,
        HIT_TARGET_ENEMY,
        HIT_TARGET_PARTS
    };
}
