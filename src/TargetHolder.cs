/*
 * Keeps the player's current target. Each UpdateInfo may first drop a target whose enemy is no
 * longer alive once the player reaches it. It then takes the next target from TargetManager unless
 * the player is attacking or in landing recoil. IsTargetedEnemy is false when there is no target.
 */
using UnityEngine;

public class TargetHolder : MonoBehaviour
{
    private const float TARGET_POSITION_Y_CORRECTION_VALUE = -1f;
    private const float DELETE_TAGERT_RANGE = 1f;
    private const float TARGET_POSITION_Z = 8.8f;

    private Player _player;

    private Target _target;
    public Target Target => _target;

    private Camera _uiCamera;
    private Camera _mainCamera;

    public bool IsTargetedEnemy
    {
        get
        {
            if (!_target)
            {
                return false;
            }
            return _target.IsAliveTargetedEnemy;
        }
    }

    void Awake()
    {
        _player = GetComponent<Player>();
        _uiCamera  = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        _mainCamera = Camera.main;
    }

    #region NextTarget
    public void UpdateInfo()
    {
        DeleteTargetIfNeeded();

        if (!_player.Status.isLandingRecoil && !_player.PlayerAnimation.IsAttacking)
        {
            _target = TargetManager.Instance.GetNextTarget();
        }
    }

    private void DeleteTargetIfNeeded()
    {
        if (!_target)
        {
            return;
        }

        if (_target.IsAliveTargetedEnemy)
        {
            return;
        }

        var targetDownPos = GetTargetPostionFromMainCamera();
        // Compares only x and y, through the Vector2 conversion. The target is dropped once the
        // player is within 1 unit of it.
        if (Vector2.Distance(this.transform.position, targetDownPos) >= DELETE_TAGERT_RANGE)
        {
            return;
        }
        TargetManager.Instance.DeleteTarget(_target.gameObject);
        _target = null;
    }

    public Vector3 GetTargetPostionFromMainCamera()
    {
        if (!_target)
        {
            return Vector3.zero;
        }

        // The target is placed through the UI camera. It is projected to a viewport point, set 8.8
        // units in front of the main camera, turned back into a world point and lowered by 1. With
        // no target, zero is returned.
        var targetDownPos = _uiCamera.WorldToViewportPoint(_target.transform.position);
        targetDownPos.z = TARGET_POSITION_Z;
        targetDownPos = _mainCamera.ViewportToWorldPoint(targetDownPos);
        targetDownPos.y += TARGET_POSITION_Y_CORRECTION_VALUE;

        return targetDownPos;
    }
    #endregion
}
