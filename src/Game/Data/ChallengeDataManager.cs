using System.Collections.Generic;

/// <summary>A challenge offered to the player: its save joined with its factors and finish condition.</summary>
public class ChallengeData
{
    public int nID;
    public T_Quality eQua;
    public T_State eChallengeState;
    // the star level shown on the challenge
    public int nW;
    public DesignChallengeFactor m_aPlus;
    public DesignChallengeFactor m_aSub;
    public ChallengeFinishCondition m_aFinishCondition;
    // the finish condition was reached in the running fight
    public bool bRunTimeFinish;
}

/// <summary>The challenges of the player and the one being fought.</summary>
public class ChallengeDataManager
{
    public static ChallengeDataManager Instance { get { return Singleton<ChallengeDataManager>.Instance; } }

    public List<ChallengeData> m_ltChallengeData = new List<ChallengeData>();
    public ChallengeData m_aCurChallengeData;

    /// <summary>Builds the challenge list from the saves the server sent.</summary>
    public void GetChallengeData()
    {
        GameRunTimeData aRunTimeData = GameRunTimeData.Instance;
        m_ltChallengeData.Clear();
        foreach (ChallengeSaveData aSave in GameData.Instance.m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData)
        {
            ChallengeData a = new ChallengeData
            {
                nID = aSave.nID,
                eQua = aSave.eQua,
                eChallengeState = aSave.eChallengeState,
                nW = (int)aSave.eQua + 1,
                m_aFinishCondition = aRunTimeData.m_ltChallengeFinishCondition.Find(c => c.m_nSN == aSave.nFinishConditionSN),
            };
            foreach (int nSN in aSave.ltFactorSN)
            {
                DesignChallengeFactor aFactor = aRunTimeData.m_ltChallengeFactor.Find(f => f.m_nSN == nSN);
                if (aFactor == null) continue;
                if (aFactor.bPlus) a.m_aPlus = aFactor;
                else a.m_aSub = aFactor;
            }
            m_ltChallengeData.Add(a);
        }
    }

    public ChallengeData GetChallengeDataById(int nID) { return m_ltChallengeData.Find(a => a.nID == nID); }

    public void SetCurChallengeData(int nID) { m_aCurChallengeData = GetChallengeDataById(nID); }

    /// <summary>The reward of challenge nID was received.</summary>
    public void GetChallengeReward(int nID) { ChangeChallengeState(nID, T_State.E_State_Received); }

    public void ChangeChallengeState(int nID, T_State eState)
    {
        ChallengeSaveData aSave = GameData.Instance.m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData.Find(a => a.nID == nID);
        if (aSave != null) aSave.eChallengeState = eState;
        ChallengeData aData = GetChallengeDataById(nID);
        if (aData != null) aData.eChallengeState = eState;
    }

    /// <summary>In a fight: the running challenge's finish condition was reached.</summary>
    public void ChangeChallengeState(T_State eState)
    {
        if (m_aCurChallengeData != null) m_aCurChallengeData.bRunTimeFinish = eState == T_State.Challenge_Achieve;
    }

    public bool HasFactorDataTypeKey(T_FactorDataType eType) { return GetCurFactorData(eType) != null; }

    /// <summary>The running challenge's factor of that type (positive first), or null.</summary>
    public FactorData GetCurFactorData(T_FactorDataType eType)
    {
        if (m_aCurChallengeData == null) return null;
        foreach (DesignChallengeFactor a in new[] { m_aCurChallengeData.m_aPlus, m_aCurChallengeData.m_aSub })
        {
            if (a != null && a.m_aFactorData != null && a.m_aFactorData.m_eFactorDataType == eType) return a.m_aFactorData;
        }
        return null;
    }

    public bool HasFinishConditionTypeKey(T_ChallengeFinishConditionType eType) { return GetCurFinishConditionData(eType) != null; }

    public ChallengeFinishCondition GetCurFinishConditionData(T_ChallengeFinishConditionType eType)
    {
        if (m_aCurChallengeData == null || m_aCurChallengeData.m_aFinishCondition == null) return null;
        return m_aCurChallengeData.m_aFinishCondition.m_eFinishConditionType == eType ? m_aCurChallengeData.m_aFinishCondition : null;
    }
}
