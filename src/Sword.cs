/*
 * Applies the player's sword hits. Each frame UpdateState measures the sword's motion, shows the
 * trail while attacking and decides whether hits count. OnTriggerStay then pushes an enemy in the
 * trigger using the direction to it plus that motion, and passes the player's Atk. SetPlayer must
 * be called before Init and UpdateState.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sword : MonoBehaviour
{
    public static readonly Dictionary<PlayerAnimation.AnimationType, float> ATTACK_RANGE_DICT = new Dictionary<PlayerAnimation.AnimationType, float>()
    {
        { PlayerAnimation.AnimationType.Attack1, 1.4f },
        { PlayerAnimation.AnimationType.Attack2, 0.8f },
        { PlayerAnimation.AnimationType.Attack3, 2.5f },
        { PlayerAnimation.AnimationType.JumpAttack, 1.4f },
    };
    /// <summary>
    /// The largest allowed attack-range difference, of either sign, while a target is locked.
    /// </summary>
    private static float ATTACK_RANGE_PARDON_DIFF = 0.5f;
    const float FORCE_POWER_RATE = 500f;


    private Player _player;


    private bool isEnabledAttack = true;


    [SerializeField]
    private GameObject _swordTrail;


    private Vector3 _velocity;

    private Vector3 _previousPosition;

    private float _atk = 1;

    void Start()
    {
        // Layer is forced to the weapon layer at Start, so a value set in the scene does not last.
        gameObject.layer = LayerNo.WEAPON;
    }

    public void SetPlayer(Player player)
    {
        _player       = player;
    }

    public void Init()
    {
        _atk  = _player.Status.StatusDic[TypeData.StatusType.Atk];

        isEnabledAttack = true;

        _velocity = Vector3.zero;
        _previousPosition = Vector3.zero;

        _swordTrail.SetActive(false);
    }

    public void UpdateState()
    {
        // _velocity.Setting
        if (Vector3.Distance(_previousPosition, Vector3.zero) != 0)
        {
            // Skipped while the previous position is the zero vector set by Init. Without this,
            // the first frame would measure motion from the origin.
            _velocity = transform.position - _previousPosition;
        }
        _previousPosition = transform.position;

        _swordTrail.SetActive(_player.PlayerAnimation.IsAttacking);

        isEnabledAttack = DetermineIsEnabledAttack();
    }

    private bool DetermineIsEnabledAttack()
    {
        if (!_player.PlayerAnimation.IsAttacking)
        {
            return false;
        }

        // target
        if (!_player.TargetHolder.IsTargetedEnemy)
        {
            // With no locked target, any attacking frame can hit. With one, the range difference
            // must be within 0.5 and the facing within 30 degrees of the target rotation.
            return true;
        }

        if (Mathf.Abs(_player.PlayerAction.GetAttackRangeDiff()) > ATTACK_RANGE_PARDON_DIFF)
        {
            return false;
        }

        return Quaternion.Angle(_player.transform.rotation, _player.PlayerAction.GetTargetRotation()) < 30;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag != "Enemy")
        {
            return;
        }

        var enemy = other.gameObject.GetComponentInParentAndChildren<Enemy>();
        if (!isEnabledAttack)
        {
            return;
        }

        var direction    = CommonCalculator.GetDirection(transform.position, enemy.gameObject.transform.position);
        // The sword's motion is a per-frame displacement added to the unit direction, and the sum
        // is scaled by 500.
        var forceVector  = (direction + _velocity) * FORCE_POWER_RATE;

        // The attack director plays only when HitAttack returns true.
        if (enemy.HitAttack(_player.PlayerAnimation.AnimationCount, forceVector, _atk))
        {
            GameManager.Instance.AttackDirector.Play(enemy);
        }
    }
}
