using UnityEngine;

namespace HotFix
{
public class SubTestJson
{
    /// <summary>
    /// The key is a string here, unlike the int nSN in TestDesignDataBase.
    /// </summary>
    public string nSN { set; get; }             //SN 唯一标识符 key
    public string strName { set; get; }         //名字  名字
    public string m_strItemName { set; get; }       // 名称    名称
    public T_Quality m_eQuality { set; get; }      // 品阶类型
    public T_ItemType m_eItemType { set; get; }     // 类型
    public int m_nItemSN { set; get; }       // 关联数据编码
    public string strDescribe { set; get; }      //描述  描述
}
}
