/*
 * Maps string keys to boss cope scene lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
public class TestJson
{
    public Dictionary<string, TestBossCopeSceneList> jsondata { set; get; }
}
}
