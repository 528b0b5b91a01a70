/*
 * Gives layer indices as ints, listed by name rather than number. They pair one-to-one with
 * LayerMaskNo, whose values are 1 shifted left by these.
 */
using UnityEngine;

public static class LayerNo
{
    /// <summary>
    /// Effectの手前のレイヤー
    /// </summary>
    public const int ABOVE_EFFECT = 10;
    public const int BACK = 17;

    /// <summary>
    /// メインの手前のレイヤー
    /// </summary>
    public const int BEHIND_MAIN = 18;
    public const int COIN = 20;
    public const int COIN_COLLIDER = 15;
    public const int COMMON_UI = 8;
    /// <summary>
    /// Indices 0, 1, 2, 4 and 5 are Unity's built-in layers, and the rest run from 8 to 21 with no
    /// gaps.
    /// </summary>
    public const int DEFAULT = 0;

    /// <summary>
    /// Effectの後ろのレイヤー(粉塵をPLレイヤーとUIレイヤーの間にするためのもの)
    /// </summary>
    public const int EFFECT = 9;
    public const int ENEMY = 14;
    public const int GROUND = 11;
    public const int IGNORE_RAYCAST = 2;
    public const int ITEM = 19;
    public const int PLAYER = 13;
    public const int PRIOR_TO_UI = 16;
    public const int SWORD_MODEL = 21;
    public const int TRANSPARENT_FX = 1;
    public const int UI = 5;
    public const int WATER = 4;
    public const int WEAPON = 12;
}
