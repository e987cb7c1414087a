/*
 * Story window for a hero. Init sets the window level and prefab path, loading wires the back
 * button, and SetData fills the text with the hero's story.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    public class HotFixHeroStoryUI : HotFixUIBase
    {
        //返回按钮
        Button m_aStoryUI_ButtonBack;

        Text m_aStory_Text;
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aStoryUI_ButtonBack = Find("StoryUI_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aStoryUI_ButtonBack, OnStoryUI_ButtonBackClick);
            m_aStory_Text = Find("Story_Text").GetComponent<Text>();
        }
        public void SetData(int nSN)
        {
            // Looks the hero up by nSN in the runtime hero table and indents the story with four
            // leading spaces.
            DesignPlayerPawnData aDesignPlayerPawnData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nSN];
            m_aStory_Text.text = "    " + aDesignPlayerPawnData.ltStory;
        }
        private void OnStoryUI_ButtonBackClick()
        {
            Close();
        }
        public override void Init()
        {
            base.Init();

            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixherostoryui");
        }
    }
}
