/*
 * Serializable description of one enemy kind to spawn: its type, prefab path, wave count and wave,
 * fog-fish and mirror flags, plus pawn data, and a spawn argument pairing it with position, delay
 * and index.
 */
using System;
using UnityEngine;

namespace HotFix
{
    /// <summary>
    /// 敌人路径
    /// </summary>
    [Serializable]
    public class HotFixEnemyPath
    {
        public T_EnemyType nType; //第几类敌人
        public string strPath;//敌人对应的预设路径
        public int nWaveCount;
         
        public bool bWave;  //是否是波浪式
        public bool bWuyu = false; //是否雾鱼
        public bool bMirror = false; //是否镜像
        public DesignEnemyPawnData m_aPawnData;
    }

    public class HotFixDoSpawnEnemyAgs
    {
        public HotFixEnemyPath aEnemyPath;
        public Vector3 vPos;
        public float fTime=0.3f;
        public int nIndex=0;//第几个敌人
    }


}
