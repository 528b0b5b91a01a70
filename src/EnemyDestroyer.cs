/*
 * Trigger volume that sends any Enemy-tagged collider's Enemy into its instant-removal path.
 */
using UnityEngine;

public class EnemyDestroyer : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        // 敵以外の時は処理しない
        if (other.gameObject.tag != "Enemy") { return; }

		// 敵の処理
        Enemy enemy = other.gameObject.GetComponentInParentAndChildren<Enemy>();
        enemy.MomentarilyDestory();
    }
}
