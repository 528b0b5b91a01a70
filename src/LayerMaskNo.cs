/*
 * Gives single-bit layer masks, each equal to 1 shifted left by the LayerNo value of the same
 * name. For example, PLAYER is 8192, which is 1 << 13.
 */
using UnityEngine;

public static class LayerMaskNo
{
    /// <summary>
    /// Effectの手前のレイヤー
    /// </summary>
    public const int ABOVE_EFFECT = 1024;
    public const int BACK = 131072;

    /// <summary>
    /// メインの手前のレイヤー
    /// </summary>
    public const int BEHIND_MAIN = 262144;
    public const int COIN = 1048576;
    public const int COIN_COLLIDER = 32768;
    public const int COMMON_UI = 256;
    public const int DEFAULT = 1;

    /// <summary>
    /// Effectの後ろのレイヤー(粉塵をPLレイヤーとUIレイヤーの間にするためのもの)
    /// </summary>
    public const int EFFECT = 512;
    /// <summary>
    /// Masks combine with the | operator. For example, PLAYER | ENEMY is 8192 + 16384 = 24576,
    /// which selects both layers in one mask.
    /// </summary>
    public const int ENEMY = 16384;
    public const int GROUND = 2048;
    public const int IGNORE_RAYCAST = 4;
    public const int ITEM = 524288;
    public const int PLAYER = 8192;
    public const int PRIOR_TO_UI = 65536;
    public const int SWORD_MODEL = 2097152;
    public const int TRANSPARENT_FX = 2;
    public const int UI = 32;
    public const int WATER = 16;
    public const int WEAPON = 4096;
}
