/*
 * Destroys an enemy once it leaves the main camera's view. The destroy effect is placed where the
 * enemy crossed the screen edge and turned to its direction of travel.
 */
using UnityEngine;

public class OutsideDestory : OutsideProcess
{
    private const float OUT_LINE_BORDER   = 1.1f;
    private const float VELOCITY_RATE_BORDER = 0.3f;

    private GameObject _enemyObject;


    void Awake()
    {
        _enemyObject = this.gameObject.GetComponentInParentAndChildren<Enemy>().gameObject;
    }

    protected override void ProcessInOutside()
    {
        var enemyPostion  = _enemyObject.transform.position;
        var velocity      = _enemyObject.GetComponent<Rigidbody>().velocity;
        var enemyViewPos  = Camera.main.WorldToViewportPoint(enemyPostion);

        float d = 0;
        // d is the overshoot past a border set 0.1 outside the viewport. When that axis carries
        // more than 0.3 of the travel direction, d becomes a distance along that direction.
        // Example: x 1.3 with direction x 0.8 gives d 0.25, and stepping back moves x to 1.1.
        if (enemyViewPos.x > 1)
        {
            d = enemyViewPos.x - OUT_LINE_BORDER;
            if (Mathf.Abs(velocity.normalized.x) > VELOCITY_RATE_BORDER)
            {
                d /= velocity.normalized.x;
            }
        }
        else if (enemyViewPos.x < 0)
        {
            d = enemyViewPos.x - (1f - OUT_LINE_BORDER);
            if (Mathf.Abs(velocity.normalized.x) > VELOCITY_RATE_BORDER)
            {
                d /= velocity.normalized.x;
            }
        }
        else if (enemyViewPos.y > 1)
        {
            d = enemyViewPos.y - OUT_LINE_BORDER;
            if (Mathf.Abs(velocity.normalized.y) > VELOCITY_RATE_BORDER)
            {
                d /= velocity.normalized.y;
            }
        }
        else if (enemyViewPos.y < 0)
        {
            d = enemyViewPos.y - (1f - OUT_LINE_BORDER);
            if (Mathf.Abs(velocity.normalized.y) > VELOCITY_RATE_BORDER)
            {
                d /= velocity.normalized.y;
            }
        }
        // Steps the viewport point back along the direction of travel toward the border.
        enemyViewPos -= velocity.normalized * d;
        var newPos = Camera.main.ViewportToWorldPoint(enemyViewPos);

        // The effect is rotated by the aim angle from the position to the position plus velocity.
        var wallRotation = Quaternion.Euler(0, 0, CommonCalculator.GetAim(enemyPostion, enemyPostion + velocity));
        GameManager.Instance.GetEffect("Destory", newPos, wallRotation);
        SEManager.Instance.PlaySE("SE_Destory", 0f, 1f);

        EnemyManager.Instance.DestoryEnemy(_enemyObject);
    }

}
