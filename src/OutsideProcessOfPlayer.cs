/*
 * Handles the player leaving the main camera's view. If the game time is zero, the player is
 * hidden. Otherwise, while control is allowed, the player is put back at the last rendered x and
 * z.
 */
using UnityEngine;

public class OutsideProcessOfPlayer : OutsideProcess
{
    private GameObject _playerObject;
    private Vector3 _lastRenderPosition;

    void Awake()
    {
        _playerObject = this.gameObject.GetComponentInParentAndChildren<Player>().gameObject;
    }

    protected override void ProcessInOutside()
    {
        if (GameManager.Instance.GetGameTime() == 0)
        {
            _playerObject.SetActive(false);
            return;
        }

        if (!GameManager.Instance.GetCanControllPlayer())
        {
            return;
        }

        BackInSide();
    }

    private void BackInSide()
    {
        // Only the height is kept from the current position, and only downward vertical speed
        // survives. The player therefore cannot keep rising or sliding while off-screen.
        var newPos   = _lastRenderPosition;
        newPos.y     = _playerObject.transform.position.y;
        _playerObject.transform.position = newPos;

        var velocity = Vector3.zero;
        velocity.y = _playerObject.GetComponent<Player>().Rigidbody.velocity.y;
        if (velocity.y > 0)
        {
            velocity.y = 0;
        }
        _playerObject.GetComponent<Player>().Rigidbody.velocity = velocity;        
    }

    protected virtual void OnWillRenderObject()
    {
        base.OnWillRenderObject();

        if (_isRendered)
        {
            // Records the position on every main-camera render, giving BackInSide the last visible
            // spot.
            _lastRenderPosition = _playerObject.transform.position;
        }
    }
}
