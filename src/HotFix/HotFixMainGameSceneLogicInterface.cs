/*
 * Contract for the main game scene logic. It exposes shared scene state as read-write properties:
 * scene control, level generator, main UI, a pause flag, the current wave index and the revive
 * count. It also declares the calls for loading and creating maps, setting up and rebinding the
 * camera, granting random or scene-defined skills, opening the reward skill UI and moving to the
 * next scene. Implementers own this state, and callers reach it only through these members.
 */
using Proto.HotFix;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public interface HotFixMainGameSceneLogicInterface
    {
        SceneControl m_aSceneControl { get; set; }
        bool bPuse { get; set; }
        BaseGenerator m_aLevelGenerator { get; set; }
        MainUI m_aMainUI { get; set; }
        /// <summary>
        /// 大乱斗当前是第几波小怪
        /// </summary>
        int nDaluandouIndex { get; set; }
        /// <summary>
        /// 当前复活次数
        /// </summary>
        int nFuHuoCount { get; set; }

        /// <summary>
        /// 获取随机技能
        /// </summary>
        /// <returns></returns>
        List<int> GetRandomNormalSkill();

       
        void LoadMap(string strPath);
        void OpenGetRewardSkillUI(List<KeyValue> ltReward, int nOpenCount);
        void GetSceneControlRandomSkill(SceneData m_aSceneData, DesignChuangguanLvData aDesignChuangguanLvData);
        void CreateMap();
        void SetFixCamera(Vector3 vector3, float v);
        void ResetInitPlayerUI();
        void ResetCamera();
        void GotoNextScene();
        /// <summary>
        /// Like GetRandomNormalSkill, but the T_Random_SkillType argument chooses what is drawn;
        /// both return a list of ints.
        /// </summary>
        List<int> GetRandomSkillByType(T_Random_SkillType eType);
        void ChangeSubCopeSceneData(int m_nSN);
        void ReBindCameraFollow();
        void AddSkillByCopeSceneSkill(List<SceneSkillData> ltCopeSceneSkill);
        void AddSkillBySceneSpSkillData(List<SceneSpSkillData> ltSceneSpSkillData);
        void SetMainUILayer();
    }
}
