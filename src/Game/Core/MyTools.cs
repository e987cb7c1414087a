/*
 * Shared static helpers for the game: depth-first child lookup under a Transform, number
 * abbreviation and time conversion, weighted and ranged random picks, quality colors and atlas
 * sprite paths, and checks that read the GameData save and the GameRunTimeData design tables
 * through Singleton. Most results are computed from those singletons on each call, so they must be
 * loaded first. Weighted choice runs through RandomFun, which the skill-reward drop also uses to
 * choose a quality. Item counts and icons go through GetOwnCard, so a material with sn 0 resolves
 * to the card being upgraded. The Write methods produce output only when debug logging is on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 主工程的通用工具
/// </summary>
public static class MyTools
{
    /// <summary>
    /// Each atlas path ends with ':' so the quality-path methods below can append a sprite name
    /// directly.
    /// </summary>
    const string AltasCommone = "Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:";
    const string AltasEndUI = "Assets/Art/pgbundle/Altas/package_enduinew/HotFix_endui.spriteatlas:";
    const string AltasChallenge = "Assets/Art/pgbundle/Altas/package_hotfix_challenge/challenge.spriteatlas:";
    // 出怪的默认最远距离
    const int DefaultSpawnR = 15;
    // 品质从白到橙的颜色
    static readonly string[] s_arrQualityColor = { "ffffff", "4cd964", "3fa9f5", "b460ff", "ff9500" };

    /// <summary>
    /// Localization keys for attribute names; an attribute missing here gets a key built from its
    /// enum name in GetAttributeName.
    /// </summary>
    static readonly Dictionary<T_BaseCharacterAttribute, string> s_mapAttributeKey = new Dictionary<T_BaseCharacterAttribute, string>
    {
        { T_BaseCharacterAttribute.E_MaxHP, "IDS_HeroAtt_ShengMing" },
        { T_BaseCharacterAttribute.ATTACK, "IDS_HeroAtt_Gongji" },
        { T_BaseCharacterAttribute.E_MaxMP, "IDS_HeroAtt_NengLiang" },
        { T_BaseCharacterAttribute.ATTACKSPEED, "IDS_HeroAtt_GongSu" },
        { T_BaseCharacterAttribute.MoveSpeed, "IDS_HeroAtt_YiSu" },
        { T_BaseCharacterAttribute.Crit, "IDS_HeroAtt_BaoJi" },
        { T_BaseCharacterAttribute.CritValue, "IDS_HeroAtt_BaoShang" },
        { T_BaseCharacterAttribute.RevertMp, "IDS_HeroAtt_HuiNeng" },
        { T_BaseCharacterAttribute.HPRECOVER, "IDS_HeroAtt_ShengMingHuiFu" },
        { T_BaseCharacterAttribute.SuckBlood, "IDS_HeroAtt_XiXue" },
    };

    public static int TickCount()
    {
        // Milliseconds since the system started, as an int that wraps after about 24.9 days of
        // uptime.
        return Environment.TickCount;
    }

    //--------------------------------------------------------查找

    /// <summary>
    /// 在子孙节点里按名字找（深度优先）
    /// </summary>
    public static Transform FindChildByName(Transform aParent, string strName)
    {
        // Exact name match; returns the first hit in depth-first order, or null.
        return FindChild(aParent, a => a.name == strName);
    }

    /// <summary>
    /// 在子孙节点里找名字包含 strName 的
    /// </summary>
    public static Transform FindChildByNameVague(Transform aParent, string strName)
    {
        // Substring match: the first node in search order whose name contains strName wins, e.g.
        // "Btn" matches "BtnClose" if it comes before a node named "Btn".
        return FindChild(aParent, a => a.name.Contains(strName));
    }

    /// <summary>
    /// Pre-order depth-first: each child is tested before its own descendants, and a child's whole
    /// subtree is searched before the next sibling; aParent itself is never tested.
    /// </summary>
    static Transform FindChild(Transform aParent, Predicate<Transform> aMatch)
    {
        for (int i = 0; i < aParent.childCount; i++)
        {
            Transform aChild = aParent.GetChild(i);
            if (aMatch(aChild))
            {
                return aChild;
            }
            Transform aFind = FindChild(aChild, aMatch);
            if (aFind != null)
            {
                return aFind;
            }
        }
        return null;
    }

    //--------------------------------------------------------数字和时间

    /// <summary>
    /// 大数字缩写：一万以上用"万"，一亿以上用"亿"，保留一位小数
    /// </summary>
    public static string GetNumString(double fNum)
    {
        // The thresholds compare the absolute value, so negatives are abbreviated too; Math.Floor
        // rounds toward negative infinity, e.g. -12345 becomes "-1.3万".
        if (Math.Abs(fNum) >= 100000000)
        {
            // Floors to a tenth of 亿 and drops a trailing .0: 150000000 → Floor(15)/10 = 1.5 →
            // "1.5亿"; 100000000 → "1亿".
            return (Math.Floor(fNum / 10000000) / 10).ToString("0.#") + "亿";
        }
        if (Math.Abs(fNum) >= 10000)
        {
            // Example: 123456 → Floor(123.456) = 123 → 12.3 → "12.3万"; 99999999 → "9999.9万", never
            // rounding up into 亿.
            return (Math.Floor(fNum / 1000) / 10).ToString("0.#") + "万";
        }
        // Below 10000 only the fraction is dropped: 9999.9 → "9999".
        return Math.Floor(fNum).ToString("0");
    }

    public static bool IsZero(float fValue)
    {
        // A tolerance of 1e-6 absorbs float rounding; anything smaller in magnitude counts as
        // zero.
        return Math.Abs(fValue) < 1e-6f;
    }

    /// <summary>
    /// 服务器的Java时间（毫秒）转成 DateTime.ToBinary 存的本地时间
    /// </summary>
    public static long JavaTimeChangeCSTime(long nJavaMillis)
    {
        // Milliseconds since the Unix epoch become the device's local time, and DateTime.ToBinary
        // keeps the Local kind; read it back with DateTime.FromBinary.
        return DateTimeOffset.FromUnixTimeMilliseconds(nJavaMillis).LocalDateTime.ToBinary();
    }

    /// <summary>
    /// 北京时间（UTC+8），取自本机时钟；能取到时间时 bHasNetWork 为 true
    /// </summary>
    public static DateTime GetBeijingTime(ref bool bHasNetWork)
    {
        // Always set to true; the value comes from the device clock and no network is queried.
        bHasNetWork = true;
        // UTC plus 8 hours, marked Unspecified so it carries no time-zone kind.
        return DateTime.SpecifyKind(DateTime.UtcNow.AddHours(8), DateTimeKind.Unspecified);
    }

    //--------------------------------------------------------随机

    /// <summary>
    /// 按权重随机，返回选中的下标
    /// </summary>
    public static int RandomFun(List<float> ltWeight)
    {
        // Weights must not be negative, but they need not sum to 1.
        float fAll = 0;
        foreach (float f in ltWeight)
        {
            fAll += f;
        }
        // Unity's float Random.Range can return fAll itself; that case and any rounding leftovers
        // fall through to the last index.
        float fRandom = Random.Range(0f, fAll);
        for (int i = 0; i < ltWeight.Count; i++)
        {
            // Walks the cumulative ranges. With weights [1,3] the draw is 0..4: a draw of 0.5
            // gives index 0, and 2.5 → 2.5-1 = 1.5 < 3 gives index 1.
            if (fRandom < ltWeight[i])
            {
                return i;
            }
            fRandom -= ltWeight[i];
        }
        // This is also the result when every weight is zero, because the draw is 0 and no 0 < 0
        // test passes; an empty list yields -1.
        return ltWeight.Count - 1;
    }

    public static int RandomFun(List<int> ltWeight)
    {
        // Converts integer weights to floats and reuses the float version.
        return RandomFun(ltWeight.ConvertAll(n => (float)n));
    }

    /// <summary>
    /// 金币：基础数 × 层数，上下浮动 fRandom
    /// </summary>
    public static int GetRandomGold(int nLv, float fBase, float fRandom)
    {
        // Example: base 10, level 3 and fRandom 0.2 give 30 × [0.8, 1.2], so 24..36 after rounding
        // to nearest, with ties to even.
        return (int)Math.Round(fBase * nLv * Random.Range(1 - fRandom, 1 + fRandom));
    }

    public static int GetRandomHeroDebrisCount(int nMin, int nMax)
    {
        // Unity's int Random.Range excludes the max, so the +1 makes nMax reachable: (2, 5) gives
        // 2..5.
        return Random.Range(nMin, nMax + 1);
    }

    /// <summary>
    /// 以 vCenter 为中心、距离 nMinR 以外的随机位置
    /// </summary>
    public static Vector3 GetRandomPos(Vector3 vCenter, int nMinR = 0)
    {
        // Searches from nMinR out to the default radius around vCenter.
        return GetRandomPosExcept(vCenter, nMinR, DefaultSpawnR);
    }

    /// <summary>
    /// 离 vExcept 距离在 [nMinR, nMaxR] 之间、地图里能走的随机位置（找不到时拉回墙内）
    /// </summary>
    public static Vector3 GetRandomPosExcept(Vector3 vExcept, int nMinR, int nMaxR = DefaultSpawnR)
    {
        MapManager aMap = Singleton<MapManager>.Instance;
        Vector3 vPos = vExcept;
        // Up to 10 tries. A try counts only if the map says the point is walkable and clamping
        // leaves it unchanged, meaning it already lies inside the map.
        for (int i = 0; i < 10; i++)
        {
            double fAngle = Random.Range(0f, (float)(Math.PI * 2));
            // Distance is uniform in radius, so points cluster toward the inner ring rather than
            // spreading evenly by area.
            float fDistance = Random.Range((float)nMinR, (float)nMaxR);
            // Offsets only x and y; z is kept from vExcept.
            vPos = new Vector3(vExcept.x + (float)Math.Cos(fAngle) * fDistance, vExcept.y + (float)Math.Sin(fAngle) * fDistance, vExcept.z);
            if (aMap.CanWalk(vPos) && aMap.ClampInMap(vPos) == vPos)
            {
                return vPos;
            }
        }
        // After 10 misses the last candidate is clamped into the map; walkability is not checked
        // again.
        return aMap.ClampInMap(vPos);
    }

    /// <summary>
    /// 按权重掉落 nCount 个技能：下标是技能品质，从本局带的技能里选（没带时从所有玩家技能里选）；
    /// 没有这个品质的技能时掉金币（返回 ConstDefine.jinbi，金币数累加到 nGold）
    /// </summary>
    public static List<int> GetRandomSkillReaward(int nCount, List<float> ltWeight, out int nGold)
    {
        nGold = 0;
        List<int> lt = new List<int>();
        GameRunTimeData aRunTime = Singleton<GameRunTimeData>.Instance;
        // The skills chosen for this run form the pool; the full player skill list is used only
        // when none are chosen.
        List<SkillData> ltPool = aRunTime.SelectPlayerSkill.Count > 0 ? aRunTime.SelectPlayerSkill : aRunTime.PlayerSkill;
        for (int i = 0; i < nCount; i++)
        {
            // Each draw picks a quality by weight index: weights [0.6, 0.3, 0.1] roll quality 0, 1
            // or 2 in those shares.
            T_Quality eQua = (T_Quality)RandomFun(ltWeight);
            List<SkillData> ltSkill = ltPool.FindAll(a => a != null && a.m_eQuality == eQua);
            // If the pool has no skill of that quality, the slot becomes the gold item and a
            // random amount scaled by the current normal level is added to nGold.
            if (ltSkill.Count == 0)
            {
                nGold += GetRandomGold(PublicConst.CurNormalLv, ConstDefine.nSceneGoldBase, aRunTime.m_aConfigData.fRandomGold);
                lt.Add(ConstDefine.jinbi);
                continue;
            }
            // Duplicates are possible: the same skill SN can fill several slots.
            lt.Add(ltSkill[Random.Range(0, ltSkill.Count)].m_nSN);
        }
        return lt;
    }

    /// <summary>
    /// 奖励SN对应的道具，随机 1 到 3 个
    /// </summary>
    public static Dictionary<int, int> GetRandomRewareData(int nRewardSN)
    {
        // One entry only; Unity's int range 1..4 excludes 4, giving 1, 2 or 3.
        return new Dictionary<int, int> { { nRewardSN, Random.Range(1, 4) } };
    }

    //--------------------------------------------------------品质

    public static string GetQualityString(T_Quality eQua, string str)
    {
        // Out-of-range qualities are clamped to the first or last color instead of throwing; str
        // is wrapped in a rich-text color tag.
        int nIndex = Math.Max(0, Math.Min((int)eQua, s_arrQualityColor.Length - 1));
        return "<color=#" + s_arrQualityColor[nIndex] + ">" + str + "</color>";
    }

    /// <summary>
    /// 品质名字（语言表 30043 起按品质排）
    /// </summary>
    public static string GetQuality(T_Quality eQua)
    {
        // Language IDs are consecutive by quality, so quality n reads entry 30043 + n.
        return Singleton<GameRunTimeData>.Instance.GetLanguageData(30043 + (int)eQua);
    }

    public static string GetChallengeNameByQua(T_Quality eQua)
    {
        return GetQualityString(eQua, GetQuality(eQua));
    }

    public static string GetKuangPathByQua(T_Quality eQua)
    {
        // Sprite names are numbered from 1, so quality 0 maps to "Kuang_1"; the same +1 applies to
        // every path method below.
        return AltasEndUI + "Kuang_" + ((int)eQua + 1);
    }

    public static string GetSkillKuangPathByQua(T_Quality eQua)
    {
        return AltasCommone + "skill_kuang_" + ((int)eQua + 1);
    }

    public static string GetSkillRunKuangPathByQua(T_Quality eQua)
    {
        return AltasCommone + "skill_run_kuang_" + ((int)eQua + 1);
    }

    public static string GetTalentAoCaoPathByQua(T_Quality eQua)
    {
        return AltasCommone + "tian_fu_cao_" + ((int)eQua + 1);
    }

    public static string GetTalentBaoShiPathByQua(T_Quality eQua)
    {
        return AltasCommone + "tian_fu_bao_shi_" + ((int)eQua + 1);
    }

    public static string GetBaoXiangPathByQua(T_Quality eQua)
    {
        return AltasChallenge + "bao_xiang_" + ((int)eQua + 1);
    }

    //--------------------------------------------------------技能

    /// <summary>
    /// 升到下一级要的卡（m_nKey）和金币（m_nValue）
    /// </summary>
    public static KeyValue GetSkillUpNeedCardNumAndGoldNumByQuaAndLv(T_Quality eQua, int nLv)
    {
        // Row n-1 holds the cost from level n to n+1. nLv is clamped to 1..Count, so level 0 reads
        // the first row and levels past the table read the last.
        List<KeyValue> lt = Singleton<GameRunTimeData>.Instance.GetSkillLvUpCardNumAndGold(eQua);
        return lt[Math.Max(1, Math.Min(nLv, lt.Count)) - 1];
    }

    /// <summary>
    /// 满级：升级表的条数 + 1
    /// </summary>
    public static int GetSkillFullLv(int nSN)
    {
        SkillData aData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
        // One more than the number of upgrade rows: with 9 rows the full level is 10.
        return Singleton<GameRunTimeData>.Instance.GetSkillLvUpCardNumAndGold(aData.m_eQuality).Count + 1;
    }

    /// <summary>
    /// 当前等级是否要先突破
    /// </summary>
    static bool NeedBreak(SkillLv aSkill)
    {
        // Entry k is the level at which break k+1 is required.
        List<int> ltNeedBreakLv = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv;
        // Example: with thresholds [10, 20], nBreakLv 0 and nLv 10 need a break. After one break
        // (nBreakLv 1) the next comes at level 20, and once nBreakLv reaches the list length no
        // more breaks are required.
        return aSkill.nBreakLv < ltNeedBreakLv.Count && aSkill.nLv >= ltNeedBreakLv[aSkill.nBreakLv];
    }

    /// <summary>
    /// 已拥有、没满级、不用突破、没到世界等级上限，卡和金币都够
    /// </summary>
    public static bool CheckSkillCanUpBySN(int nSN)
    {
        GameData aGameData = Singleton<GameData>.Instance;
        SkillLv aSkill = aGameData.GetSkillBySn(nSN);
        // Null means the skill is not owned; full level or a pending break blocks the upgrade
        // before any cost is checked.
        if (aSkill == null || aSkill.nLv >= GetSkillFullLv(nSN) || NeedBreak(aSkill))
        {
            return false;
        }
        DesignWordLvData aWordLv = Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv();
        // A missing world-level record means no extra cap.
        if (aWordLv != null && aSkill.nLv >= aWordLv.nSkillMaxLv)
        {
            return false;
        }
        KeyValue aNeed = GetSkillUpNeedCardNumAndGoldNumByQuaAndLv(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN).m_eQuality, aSkill.nLv);
        // m_nKey is compared with owned cards and m_nValue with gold.
        return aSkill.nNum >= aNeed.m_nKey && aGameData.GoldNum >= aNeed.m_nValue;
    }

    /// <summary>
    /// 到了要突破的等级，突破材料都够
    /// </summary>
    public static bool CheckSkillCanTuPoBySN(int nSN)
    {
        SkillLv aSkill = Singleton<GameData>.Instance.GetSkillBySn(nSN);
        List<BreakSkillUpItem> ltBreak = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltBreakSkill;
        // Passes only when NeedBreak is true and the break table has a row for the next break.
        if (aSkill == null || !NeedBreak(aSkill) || aSkill.nBreakLv >= ltBreak.Count)
        {
            return false;
        }
        // Every required item must be owned in the listed quantity; materials with sn 0 count the
        // skill's own cards through GetOwnCard.
        return ltBreak[aSkill.nBreakLv].ltNeedItem.TrueForAll(a => GetItemSaveDataNumByCommonItemClass(a, nSN) >= a.num);
    }

    /// <summary>
    /// 技能卡上的简短描述：等级和技能效果
    /// </summary>
    public static string GetSkillShortDescribe(SkillData aData, int nLv)
    {
        // Example: level 3 gives "Lv3 " followed by the effect text.
        return "Lv" + nLv + " " + aData.strSPDescribe;
    }

    /// <summary>
    /// 详细描述：技能效果和这一级各项属性的加成
    /// </summary>
    public static string GetSkillDescribe(SkillData aData, int nLv)
    {
        StringBuilder sb = new StringBuilder(aData.strSPDescribe);
        List<string> ltValue = GetSkillLvUpDes(aData, nLv);
        for (int i = 0; i < aData.arrSkillLvDes.Count; i++)
        {
            // ltValue has one entry per arrSkillLvDes line, so index i is always valid; each line
            // shows its label and then the colored bonus.
            sb.Append('\n').Append(aData.arrSkillLvDes[i]).Append(' ').Append(GetQualityString(aData.m_eQuality, ltValue[i]));
        }
        return sb.ToString();
    }

    /// <summary>
    /// nLv 级时各项属性（arrSkillLvDes）的加成：每升一级加 SkillLvUpPercent%
    /// </summary>
    public static List<string> GetSkillLvUpDes(SkillData aData, int nLv)
    {
        // Level 1 shows +0%, and with a 10% step level 3 shows +20% on every line; levels below 1
        // also give +0%.
        string strValue = "+" + (Math.Max(0, nLv - 1) * ConstDefine.SkillLvUpPercent) + "%";
        // Every attribute line gets the same string; only the count of lines matters.
        return aData.arrSkillLvDes.ConvertAll(a => strValue);
    }

    /// <summary>
    /// 玩家已经解锁的技能
    /// </summary>
    public static List<int> GetUnLockSkill()
    {
        // SNs from the save's unlock list, in stored order.
        return Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.ConvertAll(a => a.nSN);
    }

    //--------------------------------------------------------天赋和属性

    public static string GetTalentDescribe(DesignTalentData aData, int nLv)
    {
        // Example: level 2 gives the localized name followed by "（第2阶）".
        return string.Format("{0}（第{1}阶）", Singleton<GameRunTimeData>.Instance.GetLanguageData(aData.nShowNameID), nLv);
    }

    public static string GetBuffDataDescribe(BuffDataRealBase aData)
    {
        return aData.strDescribe;
    }

    /// <summary>
    /// 打点用：技能上某个天赋的名字和阶数
    /// </summary>
    public static string TrackGetTalentData(int nTalentSN, int nSkillSN)
    {
        DesignTalentData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, nTalentSN);
        SubTalentData aTalent = Singleton<GameData>.Instance.GetTalentDataBySkillSN(nSkillSN).Find(a => a.nTalentSN == nTalentSN);
        // Falls back to the raw talent SN when the design row is missing and to step 0 when the
        // skill lacks that talent, e.g. "123_0".
        return (aData == null ? nTalentSN.ToString() : aData.strShowName) + "_" + (aTalent == null ? 0 : aTalent.nStep);
    }

    /// <summary>
    /// 描述里的 {0} 换成数值（百分比的乘100加%）
    /// </summary>
    public static string GetDescrib(string strDescribe, float fValue, bool bPercentage)
    {
        // strDescribe must contain a {0} placeholder. In percentage mode the value is multiplied
        // by 100 and "%" is appended, so 0.25 becomes "25%"; otherwise the float's default text is
        // used.
        return string.Format(strDescribe, bPercentage ? (fValue * 100) + "%" : fValue.ToString());
    }

    static string GetAttributeName(int nType)
    {
        string strKey;
        // Unlisted attributes use the enum member name, or the number if the value is not a
        // defined member.
        if (!s_mapAttributeKey.TryGetValue((T_BaseCharacterAttribute)nType, out strKey))
        {
            strKey = "IDS_HeroAtt_" + (T_BaseCharacterAttribute)nType;
        }
        return Localization.Get(strKey);
    }

    /// <summary>
    /// 属性名字，多个用、连接
    /// </summary>
    public static string GetAttributeStringByType(List<KeyValue> lt)
    {
        // Localized names joined by "、"; an empty list gives an empty string.
        return string.Join("、", lt.ConvertAll(a => GetAttributeName(a.m_nKey)));
    }

    /// <summary>
    /// 突破加的属性：名字+数值
    /// </summary>
    public static string GetCharacterBreakAttribute(List<KeyValue> lt)
    {
        // Each entry reads name, "+" and then the integer value.
        return string.Join("、", lt.ConvertAll(a => GetAttributeName(a.m_nKey) + "+" + a.m_nValue));
    }

    /// <summary>
    /// 当前英雄按等级累加的属性加成
    /// </summary>
    public static Dictionary<T_BaseCharacterAttribute, float> GetHeroAttributeAddFinalResultByHeroSN()
    {
        Dictionary<T_BaseCharacterAttribute, float> map = new Dictionary<T_BaseCharacterAttribute, float>();
        GameData aGameData = Singleton<GameData>.Instance;
        HeroSaveData aHero = aGameData.GetHeroBySN(aGameData.SelectHeroSN);
        DesignPlayerPawnData aData;
        // No selected hero, or no design data for it, yields an empty map.
        if (aHero == null || !Singleton<GameRunTimeData>.Instance.m_aAllHeroData.TryGetValue(aHero.nSN, out aData))
        {
            return map;
        }
        // Row i is the bonus granted at level i+1, so a level-3 hero sums rows 0..2; levels beyond
        // the table add nothing.
        for (int i = 0; i < aHero.nLv && i < aData.ltHeroTalentData.Count; i++)
        {
            foreach (KeyValue a in aData.ltHeroTalentData[i].ltAttribute)
            {
                T_BaseCharacterAttribute e = (T_BaseCharacterAttribute)a.m_nKey;
                float fValue;
                // TryGetValue leaves 0 when the key is absent, so the first occurrence starts from
                // zero and later ones accumulate.
                map.TryGetValue(e, out fValue);
                map[e] = fValue + a.m_nValue;
            }
        }
        return map;
    }

    //--------------------------------------------------------物品

    /// <summary>
    /// 服务器奖励的类型和SN转成设计表的SN（金币是金币道具）
    /// </summary>
    public static int GetSNByTypeAndSN(T_ItemType eType, int nSN)
    {
        // Gold maps to the gold item; every other type keeps its SN.
        return eType == T_ItemType.Gold ? ConstDefine.jinbi : nSN;
    }

    /// <summary>
    /// 材料里 sn 为 0 的物品是正在升级的 nSN 自己的卡（冒险家升级要的冒险家卡，同 GameData.GetCanUpHeroNum）
    /// </summary>
    static CommonItemClass GetOwnCard(CommonItemClass aItem, int nSN)
    {
        // Anything other than an Item with sn 0 is returned unchanged.
        if (aItem.type != T_ItemType.Item || aItem.sn != 0)
        {
            return aItem;
        }
        // If nSN is found among heroes the card is a hero card; otherwise it is treated as a skill
        // card. A new object is built, so the caller's item is not changed.
        T_ItemType eType = Singleton<GameRunTimeData>.Instance.m_aAllHeroData.ContainsKey(nSN) ? T_ItemType.Role : T_ItemType.Skill;
        return new CommonItemClass { type = eType, sn = nSN, num = aItem.num };
    }

    /// <summary>
    /// 拥有的数量；技能卡按 nSN（技能）算
    /// </summary>
    public static int GetItemSaveDataNumByCommonItemClass(CommonItemClass aItem, int nSN)
    {
        aItem = GetOwnCard(aItem, nSN);
        // Skill cards are counted under nSN, not the item's sn.
        return (int)Singleton<GameRunTimeData>.Instance.GetItemNumByTypeAndSN(aItem.type, aItem.type == T_ItemType.Skill ? nSN : aItem.sn);
    }

    public static string GetIconPathByCommonItemClass(CommonItemClass aItem, int nSN)
    {
        GameRunTimeData aRunTime = Singleton<GameRunTimeData>.Instance;
        aItem = GetOwnCard(aItem, nSN);
        switch (aItem.type)
        {
            case T_ItemType.Skill:
                // Skill icons come from nSN's skill data. Role icons come from the hero table,
                // whose indexer throws KeyNotFoundException for an unknown SN.
                return aRunTime.GetSkillDataBySN(nSN).SkillIconPath;
            case T_ItemType.Role:
                return aRunTime.m_aAllHeroData[aItem.sn].m_aStrIcon;
            default:
                // Other types, including gold through GetSNByTypeAndSN, read the item design
                // table.
                return aRunTime.GetDesignDataBaseBySN<ItemData>(T_DesignData.Item, GetSNByTypeAndSN(aItem.type, aItem.sn)).IconPath;
        }
    }

    //--------------------------------------------------------红点

    public static int GetChallengeCanReceiveNum()
    {
        // Counts challenges in the Finish state.
        return Singleton<GameData>.Instance.m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData.FindAll(a => a.eChallengeState == T_State.Finish).Count;
    }

    /// <summary>
    /// 已通过但还没领的关卡宝箱数
    /// </summary>
    public static int GetChuangGuanCanReceiveNum()
    {
        ChuangguanLv aLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv;
        // A stage counts as cleared when its main level is below the best main level, or equal to
        // it with a lower sub-level; cleared stages whose SN is in the received list are excluded.
        // With a best of 2-3, stages 1-x, 2-1 and 2-2 count but 2-3 does not.
        return Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData.FindAll(a =>
            (aLv.nMaxMainLv > a.nMainLv || (aLv.nMaxMainLv == a.nMainLv && aLv.nMaxLv > a.nLv)) && !aLv.ltReceiveRewardData.Contains(a.m_nSN)).Count;
    }

    /// <summary>
    /// 每日宝箱：完成的任务数够了但还没领
    /// </summary>
    public static bool CheckMeiRiBaoXiangFinishAndUnclaimed()
    {
        GameData aGameData = Singleton<GameData>.Instance;
        // Both Succeed and SucceedGained count as finished, so claiming a task's own reward does
        // not lower the total.
        int nFinish = aGameData.GetAllTodayTaskData().FindAll(a => a.eState == T_State.Succeed || a.eState == T_State.SucceedGained).Count;
        // True only while the configured count is met and the daily chest flag is unset.
        return nFinish >= Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum && !aGameData.m_aSaveData.bMeiRiBaoXiangReceive;
    }

    //--------------------------------------------------------关卡

    /// <summary>
    /// 首场引导战斗：还没完成战斗引导
    /// </summary>
    public static bool bGuideFirstFight()
    {
        // True until the Fight guide step is recorded.
        return !Singleton<GameData>.Instance.HavGuideStep((int)T_GuideStep.Fight);
    }

    /// <summary>
    /// 第二场引导战斗：打完了首场，大厅接着的选技能引导还没走完
    /// </summary>
    public static bool bGuideSecondFight()
    {
        GameData aGameData = Singleton<GameData>.Instance;
        // True only between finishing the Fight step and finishing GuideStepClearSkill.
        return aGameData.HavGuideStep((int)T_GuideStep.Fight) && !aGameData.HavGuideStep((int)T_GuideStep.GuideStepClearSkill);
    }

    /// <summary>
    /// 结算后的关卡进度和存档比：升了、没变，还是退了（退了由客户端自己结算）
    /// </summary>
    public static ShengJiangOrEqual CheckShengOrJiang(int nMainLv, int nLv)
    {
        ChuangguanLv aLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv;
        // Main level and sub-level are packed as main*1000+sub, which orders correctly while
        // sub-levels stay below 1000: 2-5 → 2005 beats 1-999 → 1999.
        int nNew = nMainLv * 1000 + nLv;
        int nOld = aLv.nMainLv * 1000 + aLv.nLv;
        if (nNew > nOld)
        {
            return ShengJiangOrEqual.Shengjiang;
        }
        // A lower new value returns E_Client.
        return nNew == nOld ? ShengJiangOrEqual.Equal : ShengJiangOrEqual.E_Client;
    }

    /// <summary>
    /// 一层接一层不断循环的玩法
    /// </summary>
    public static bool IsLoopCopeData(T_CopeSceneType eType)
    {
        // Endless, tower-defense and normal stages loop; all other types do not.
        return eType == T_CopeSceneType.RealWuJin || eType == T_CopeSceneType.TaFang || eType == T_CopeSceneType.Normal;
    }

    /// <summary>
    /// 商店每天刷新一次：换了一天（或强制）时记下刷新的日期
    /// </summary>
    public static void RefershShopData(DateTime aDateTime, bool bForce)
    {
        // The day string comes from the passed time, so the caller decides whose clock defines the
        // day.
        string strDay = aDateTime.ToString("yyyy-MM-dd");
        // Only the date in PlayerPrefs is written; nothing else is refreshed here.
        if (bForce || PlayerPrefs.GetString("ShopRefreshDay") != strDay)
        {
            PlayerPrefs.SetString("ShopRefreshDay", strDay);
            MyLog.Log("RefershShopData ", strDay);
        }
    }

    /// <summary>
    /// 不重复地随机取 nCount 个
    /// </summary>
    static List<int> RandomPick(List<int> ltFrom, int nCount)
    {
        // Works on a copy, so ltFrom is left untouched.
        List<int> lt = new List<int>(ltFrom);
        List<int> ltPick = new List<int>();
        // Stops early when the source runs out: asking for 4 from 3 returns all 3 in random order.
        while (ltPick.Count < nCount && lt.Count > 0)
        {
            int nIndex = Random.Range(0, lt.Count);
            ltPick.Add(lt[nIndex]);
            lt.RemoveAt(nIndex);
        }
        return ltPick;
    }

    //--------------------------------------------------------战斗

    public static ControlBase GetEnemyControlClassByType(int nControlType)
    {
        // 1 and 2 select specific controllers; any other value falls back to EnemyControl.
        switch (nControlType)
        {
            case 1:
                return new AIControl();
            case 2:
                return new MoveItemControl();
            default:
                return new EnemyControl();
        }
    }

    /// <summary>
    /// 大乱斗的敌人随机带4个技能（不和已有的重复）
    /// </summary>
    public static List<SkillData> GetDaluandouEnemySkill(EnemyControl aEnemy)
    {
        // Leaves out SNs the enemy already has, then draws up to 4 distinct ones.
        List<int> ltCan = Singleton<GameRunTimeData>.Instance.arrDaluandouSkillSN.FindAll(n => !aEnemy.ltSkillData.Exists(a => a.m_nSN == n));
        return RandomPick(ltCan, 4).ConvertAll(n => Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(n));
    }

    public static List<SkillData> GetTaFangEnemySkill()
    {
        // A fixed list, with no randomness.
        return Singleton<GameRunTimeData>.Instance.arrTaFangSkillSN.ConvertAll(n => Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(n));
    }

    // 以下把战斗数据写进调试日志，用来调数值

    public static void WriteEnemyData(EnemyControl aEnemy, int nLayer)
    {
        // Written through MyLog.Log, so nothing is output unless debug mode is on.
        MyLog.Log("EnemyData layer=", nLayer, " sn=", aEnemy.nSN, " type=", aEnemy.nEnemyType, " hp=", aEnemy.m_aPlayerData.CurMaxHP, " atk=", aEnemy.m_aPlayerData.CurAttack);
    }

    public static void WriteEnemyItem(int nEnemyType, int nGold, int nSkill, int nLowLvup, int nHigLvup)
    {
        MyLog.Log("EnemyItem type=", nEnemyType, " gold=", nGold, " skill=", nSkill, " lowlvup=", nLowLvup, " higlvup=", nHigLvup);
    }

    public static void WriteEnterLayer(int nLayer, int nMainLv, int nLv)
    {
        MyLog.Log("EnterLayer layer=", nLayer, " mainlv=", nMainLv, " lv=", nLv);
    }
}
