/*
 * Supplies interface prefab paths, modal message boxes and sprites. Init must run first: it caches
 * the "Hide" and "MsgBoxParent" children of the interface root, and every message box is created
 * under the second. The public message-box calls differ only in their arguments, and each one
 * reaches OpenMessageBox. OpenMessageBox loads a new box, fills in its text and wires its buttons.
 * Sprites come from ResouceLoadManager, either directly or through atlases cached by path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// 主工程的界面管理：界面路径、消息框、隐藏节点、图集里的图片
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public const string UIFolder = "Assets/Art/pgbundle/UI/main/";
    public const string MessageBoxPath = UIFolder + "MessageBox.prefab";

    // 不在其他场景显示的界面放到这里（隐藏不删除）
    public Transform m_aHideParent;
    private Transform m_aMsgBoxParent;

    // 名字和界面文件名不同的界面
    private readonly Dictionary<string, string> m_mapUIName = new Dictionary<string, string>
    {
        { "baoxingui", "BaoxiangUI" },
    };

    private readonly Dictionary<string, SpriteAtlas> m_mapSpriteAtlas = new Dictionary<string, SpriteAtlas>();

    public void Init(Transform aUIRoot)
    {
        m_aHideParent = aUIRoot.Find("Hide");
        // Transform.Find searches only direct children by name and yields null when there is none,
        // so a message box opened before Init has no cached parent.
        m_aMsgBoxParent = aUIRoot.Find("MsgBoxParent");
    }

    public string GetUIPath(string strKey)
    {
        string strName;
        // Keys match case-sensitively, and an unlisted key is used as the file name. For example,
        // "MainUI" gives UIFolder + "MainUI.prefab", while "baoxingui" gives UIFolder +
        // "BaoxiangUI.prefab".
        if (!m_mapUIName.TryGetValue(strKey, out strName))
        {
            strName = strKey;
        }
        return UIFolder + strName + ".prefab";
    }

    //--------------------------------------------------------消息框

    public void OpenMessageBoxOne(string strMsg, Action aOkCall = null)
    {
        OpenMessageBox(strMsg, aOkCall, null, false, null, null);
    }

    public void OpenMessageBoxTwo(string strMsg, Action aOkCall = null, Action aCancelCall = null)
    {
        OpenMessageBox(strMsg, aOkCall, aCancelCall, true, null, null);
    }

    public void OpenMessageBoxTwoAndSetButtonText(string strMsg, Action aOkCall, Action aCancelCall, string strOk, string strCancel)
    {
        OpenMessageBox(strMsg, aOkCall, aCancelCall, true, strOk, strCancel);
    }

    /// <summary>
    /// 打开一个消息框；点任一按钮关闭消息框并回调
    /// </summary>
    void OpenMessageBox(string strMsg, Action aOkCall, Action aCancelCall, bool bTwo, string strOk, string strCancel)
    {
        GameObject aBox = Singleton<ResouceLoadManager>.Instance.LoadObj(MessageBoxPath, m_aMsgBoxParent);
        // Each call adds a new box, so several can pile up; making this one the last sibling draws
        // it above the earlier ones.
        aBox.transform.SetAsLastSibling();
        aBox.transform.Find("Text_Msg").GetComponent<Text>().text = strMsg;
        SetMessageBoxButton(aBox, "Btn_Ok", true, strOk, aOkCall);
        // Cancel is shown only for the two-button forms. A null label text keeps whatever text the
        // prefab already has.
        SetMessageBoxButton(aBox, "Btn_Cancel", bTwo, strCancel, aCancelCall);
    }

    void SetMessageBoxButton(GameObject aBox, string strName, bool bShow, string strText, Action aCall)
    {
        Transform aButton = aBox.transform.Find(strName);
        aButton.gameObject.SetActive(bShow);
        if (strText != null)
        {
            aButton.Find("Text").GetComponent<Text>().text = strText;
        }
        aButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The listener captures its own box, so a click destroys that box before the callback
            // runs. A null callback only closes the box.
            Singleton<ResouceLoadManager>.Instance.DestroyObj(aBox.transform);
            aCall?.Invoke();
        });
    }

    //--------------------------------------------------------图片

    /// <summary>
    /// 路径 "图集路径:图片名" 从图集里取图片；没有 ":" 时按单张图片加载
    /// </summary>
    public Sprite SetSpriteFromSpriteAtlas(string strPath)
    {
        // The split is at the last colon, so the atlas path may contain colons itself:
        // "Icons/Common:coin" gives atlas "Icons/Common" and sprite "coin".
        int nSplit = strPath.LastIndexOf(':');
        if (nSplit < 0)
        {
            return Singleton<ResouceLoadManager>.Instance.LoadNoInstance<Sprite>(strPath);
        }
        string strAtlas = strPath.Substring(0, nSplit);
        SpriteAtlas aAtlas;
        // Each atlas path is loaded once, and later sprites from it reuse the cached atlas.
        if (!m_mapSpriteAtlas.TryGetValue(strAtlas, out aAtlas))
        {
            aAtlas = Singleton<ResouceLoadManager>.Instance.LoadNoInstance<SpriteAtlas>(strAtlas);
            m_mapSpriteAtlas.Add(strAtlas, aAtlas);
        }
        return aAtlas.GetSprite(strPath.Substring(nSplit + 1));
    }
}
