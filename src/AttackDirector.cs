/*
 * Plays the feedback for one landed hit. A surviving enemy gets a short hit stop and a killed one
 * a long one. The effect uses the player's current animation name, and so does the sound. Player
 * and enemy are both frozen for that time, and the camera swings with a kill flag.
 */
using UnityEngine;

public class AttackDirector : MonoBehaviour
{
    // ヒットストップ
    private const float HIT_STOP_TIME_ALIVE = 0.05f;
    private const float HIT_STOP_TIME_DEATH = 0.2f;

    // 攻撃時SE
    private const string ATTACK_SE_NAME_FORMAT = "SE_{0}";

    public void Play(Enemy enemy)
    {
        Player player = GameManager.Instance.Player;

        // ヒットストップ
        float hitStopTime = HIT_STOP_TIME_DEATH;
        // A survivor gets the short 0.05 s stop; a killed enemy keeps the 0.2 s default.
        if (enemy.IsAlive)
        {
            hitStopTime = HIT_STOP_TIME_ALIVE;
        }

        // エフェクト、SE
        string animationName = player.PlayerAnimation.CurrentAnimation.ToString();
        // JumpAttack borrows the Attack3 effect, but the sound below still uses the real name,
        // e.g. SE_JumpAttack.
        if (player.PlayerAnimation.CurrentAnimation == PlayerAnimation.AnimationType.JumpAttack)
        {
            animationName = PlayerAnimation.AnimationType.Attack3.ToString();
        }
        GameManager.Instance.GetEffect
        (
            animationName,
            enemy.Center.transform.position,
            Quaternion.identity
        );
        SEManager.Instance.PlaySE( string.Format(ATTACK_SE_NAME_FORMAT, player.PlayerAnimation.CurrentAnimation) );

        // 演出
        player.StartHitStop(hitStopTime);
        enemy.StartHitStop(hitStopTime);

        // カメラ
        CameraController.Instance.PlaySwing(hitStopTime, !enemy.IsAlive);
    }
}
