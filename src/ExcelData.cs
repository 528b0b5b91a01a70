/*
 * Unity asset storing a list of skill rows: name, effect text and damage.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExcelData : ScriptableObject
{
    public List<Param> list = new List<Param>();

    /// <summary>
    /// Serializable so Unity saves each row inside the asset.
    /// </summary>
    [System.Serializable]
    public class Param{
        public string skillName;
        public string skillEffect;
        public int damage;
    }
}
