using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーンのデータ
/// 【シーンNoとシーン名の一覧】
/// </summary>
public class SceneData : ScriptableObject
{
    public List<Param> list = new List<Param>();

    /// <summary>
    /// シーン1件分
    /// </summary>
    [System.Serializable]
    public class Param{
        public int No;
        public string Name;
    }
}
