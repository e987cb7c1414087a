/*
 * Shows a menu-level popup with a title image and a confirm button, both given sprites chosen by
 * the caller. Init sets the window level and the prefab path from the UI manager.
 * InitLoadSucceeObj binds the three child objects by name. SetData then swaps both sprites from
 * atlas paths and calls Open, so the children must already be bound when SetData runs.
 */
namespace HotFix
{
    using UnityEngine;
    using UnityEngine.UI;

    public class HotFixJuNeiChallengeLook : HotFixUIBase
    {
        public Image aJuNeiChallenge_ImageTitle;
        public Button aJuNeiChallenge_ButtonQueRen;
        public GameObject aJuNeiChallenge_GameObjectContent;

        #region 数据接口
        public void SetData(string sTitleImagePath, string sImageQueRenPath)
        {
            aJuNeiChallenge_ImageTitle.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sTitleImagePath);
            // The sprite goes on the Image that sits on the button's own object, so the button's
            // graphic itself changes.
            aJuNeiChallenge_ButtonQueRen.gameObject.GetComponent<Image>().sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(sImageQueRenPath);
            Open();
        }
        #endregion
        #region 方法
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aJuNeiChallenge_ImageTitle = Find("JuNeiChallenge_ImageTitle", null).GetComponent<Image>();
            aJuNeiChallenge_ButtonQueRen = Find("JuNeiChallenge_ButtonQueRen", null).GetComponent<Button>();
            aJuNeiChallenge_GameObjectContent = Find("JuNeiChallenge_GameObjectContent", null).gameObject;
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixjuneichallengelook");
        }
        #endregion
    }
}
