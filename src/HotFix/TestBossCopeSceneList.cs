/*
 * Data shapes for boss cope scene lists: each list carries an SN, a name, and entries pairing a
 * scene type with scene SNs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
public class TestDesignDataBase
{
    public int nSN { set; get; }
    public string strName { set; get; }
}

public class TestBossCopeSceneList : TestDesignDataBase
{
    public List<TestBossCopeData>  m_ltCope { set; get; }
}
[System.Serializable]
public class TestBossCopeData
{
    // 生成场景枚举
    public T_BossCopeSceneType m_eType { set; get; }
    // List_2 这个list里面挂所有的场景SN
    public List<int> m_ltCopeSN { set; get; }
}
}
