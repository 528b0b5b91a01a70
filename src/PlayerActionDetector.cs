/*
 * Picks the player's animation for this frame. An unfinished attack continues. Otherwise
 * AttackIfNeeded may start or chain an attack, and an unfinished Jump or JumpAttack is held. After
 * that the player stands idle without a target or during landing recoil, jumps when
 * GetDistanceRate points upward, and otherwise runs.
 */
using UnityEngine;

public static class PlayerActionDetector
{
    /// <summary>
    /// Shared static scratch value; each call overwrites it first, and AttackIfNeeded writes its
    /// choice here for the caller to return.
    /// </summary>
    static PlayerAnimation.AnimationType _actionType;

    public static PlayerAnimation.AnimationType DetermineAction(Player player)
    {
        _actionType = player.PlayerAnimation.CurrentAnimation;

        // 終わらない限り同じ動作する
        if (player.PlayerAnimation.IsAttacking && !player.PlayerAnimation.IsFinishedAnimaiton())
        {
            // A started attack cannot be replaced until IsFinishedAnimaiton reports its end.
            return _actionType;
        }

        // プレイヤーが攻撃可能なら、そうする
        if (AttackIfNeeded(player))
        {
            return _actionType;
        }

        // ジャンプ系は、時間を待つ
        if (_actionType == PlayerAnimation.AnimationType.Jump ||
            _actionType == PlayerAnimation.AnimationType.JumpAttack)
        {
            // A jump stays held on its pose until landing lets IsFinishedAnimaiton return true.
            if (!player.PlayerAnimation.IsFinishedAnimaiton())
            {
                return _actionType;
            }
        }

        // ターゲットがいないか、のけぞっているなら、棒立ち
        if (!player.TargetHolder.Target ||
            player.Status.isLandingRecoil)
        {
            _actionType = PlayerAnimation.AnimationType.Idle;
        }
        // Playerのほうが画面上で低い場合は、ジャンプ強制
        else if (player.PlayerAction.GetDistanceRate().y > 0)
        {
            _actionType = PlayerAnimation.AnimationType.Jump;
        }
        // 移動
        else
        {
            _actionType = PlayerAnimation.AnimationType.Run;
        }

        return _actionType;
    }

    #region 攻撃
    /// <summary>
    /// 攻撃判定があったら攻撃
    /// </summary>
    /// <param name="player">プレイヤーオブジェクト</param>
    /// <returns>攻撃判定あったら true</returns>
    private static bool AttackIfNeeded(Player player)
    {
        // ターゲットがいないとき処理しない
        if (!player.TargetHolder.IsTargetedEnemy)
        {
            return false;
        }

        // ゲーム操作できないなら動けない
        if (!GameManager.Instance.GetCanControllPlayer())
        {
            return false;
        }

        // のけぞっている間は動けない
        if (player.Status.isLandingRecoil &&
            player.Status.IsGround)
        {
            return false;
        }

        // 攻撃タイプ決定
        PlayerAnimation.AnimationType nextActionType = PlayerAnimation.AnimationType.Attack1;
        
        // ジャンプ攻撃判定
        if (player.PlayerAction.GetDistanceRate().y > 0)
        {
            nextActionType = PlayerAnimation.AnimationType.JumpAttack;
        }   // 攻撃順番判定
        else if (player.PlayerAnimation.CurrentAnimation == PlayerAnimation.AnimationType.Attack2)
        {
            nextActionType = PlayerAnimation.AnimationType.Attack3;
        }
        else if (player.PlayerAnimation.CurrentAnimation == PlayerAnimation.AnimationType.Attack1)
        {
            nextActionType = PlayerAnimation.AnimationType.Attack2;
        }
        
        // ジャンプ攻撃発生か次の攻撃順番なら無条件で攻撃発動 
        // 連打を抜ける前に攻撃が止まらないようにする
        if (!player.PlayerAnimation.IsAttacking || nextActionType == PlayerAnimation.AnimationType.JumpAttack)
        {
            // 距離判定を行い、届かなければ攻撃不能
            float range = Vector3.Distance(player.transform.position,
                                                   player.TargetHolder.Target.TargetedEnemyPosition);
            
            if (range > Sword.ATTACK_RANGE_DICT[nextActionType])
            {
                return false;
            }
        }

        // 結果
        _actionType = nextActionType;
        return true;
    }
    #endregion 攻撃
}
