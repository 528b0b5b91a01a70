/*
 * Crosshair marker that either follows a locked enemy or stays where it was placed. It asks
 * TargetManager to remove it when the enemy disappears, when a locked marker leaves the screen, or
 * when it is pressed. TargetManager assigns the enemy through SetTargetedEnemy, and
 * PlayLockAnimation marks the lock. LateUpdate then keeps the marker tracking and checks for
 * removal every frame. The enemy is drawn by the main camera and the marker by the UI camera, so
 * positions are converted through screen space.
 */
using UnityEngine;
using static TypeData;

public class Target : MonoBehaviour
{
	[SerializeField] private TweenScale _tweenScale;
	[SerializeField] private TweenRotation _tweenRotation;
	[SerializeField] private TweenColor _tweenColor;

	private Color _nomalColor = Color.green;		// ターゲットの色(通常)
	private Color _lockedColor = Color.yellow;		// ターゲットの色(ロック時)
	private Color _lockedEnemyColor = Color.red;	// ターゲットの色(敵単位でロック時)

	public Vector3 TargetedEnemyPosition{		// ロックしている敵の位置
		get{
			// 敵が存在しなければ、ゼロを返す
			if (!_targetedEnemy) {
				return Vector3.zero;
			}
			return _targetedEnemy.transform.position;
		}
	}
	private Enemy _targetedEnemy;		// ロックしている敵
	
	//ロックしたあとか、敵の位置を選択したあとかの判定
	private bool _isLocked;
	public bool IsAliveTargetedEnemy{
		get{
			// 敵が存在しなければ、falseにしても比較が成立しない
			if (!_targetedEnemy) {
				return false;
			}
			return _targetedEnemy.IsAlive;
		}
	}
	/// <summary>
	/// Set only in SetTargetedEnemy; while it is false, ChaiseEnemy leaves the marker where it is.
	/// </summary>
	private bool _isTargetedEnemy;	// ロックした敵が指定されているかどうか

	private Camera _uiCamera;
	private Camera _mainCamera;

	void Awake()
	{
		// カメラをヒエラルキー上から見つける
		_uiCamera = GameObject.FindWithTag ("UICamera").GetComponent<Camera> ();
		_mainCamera = Camera.main;
	}

	/// <summary>
	/// 後更新処理
	/// </summary>
	void LateUpdate()
	{
		ChaiseEnemy ();

		DeleteTargetIfNeeded ();
	}

	/// <summary>
	/// ロックした敵がいるならば、ターゲットは敵を追跡する
	/// </summary>
	private void ChaiseEnemy()
	{
		// ロックした敵が指定されていない場合、処理をしない
		if (!_isTargetedEnemy) {
			return;
		}

		// 敵の消失を検知した場合、ターゲットを削除する
		if (!_targetedEnemy || !_targetedEnemy.isActiveAndEnabled) {
			TargetManager.Instance.DeleteTarget (gameObject);
			return;
		}

		// 描画に使用するカメラの違うことで生じる座標のずれを直す
		Vector3 position = _mainCamera.WorldToScreenPoint (_targetedEnemy.Center.transform.position);
		// The main-camera world point becomes a screen point and then a UI-camera world point, so
		// the marker overlaps the enemy's Center on screen.
		transform.position = _uiCamera.ScreenToWorldPoint (position);
	}

	/// <summary>
	/// 存在してほしくないときは、ターゲットを削除する
	/// (書いていて2度目ですが、PressAndSearchEnemyコンポーネントから、この処理を持ってきました)
	/// </summary>
	/// <returns>ターゲットが消されたか</returns>
	private bool DeleteTargetIfNeeded()
	{
		// ロックが解除されているなら、この処理をしない
		if (!_isLocked) {
			return false;
		}

		Vector3 position = _uiCamera.WorldToViewportPoint (transform.position);
		// クロスヘアが画面外へ行った場合
		if (position.x > 1.1f || position.x < -0.1f || position.y > 1.1f || position.y < -0.1f) {
			TargetManager.Instance.DeleteTarget (gameObject);
			return true;
		}

		return false;
	}

	/// <summary>
	/// ロックした際のアニメーション
	/// </summary>
	public void PlayLockAnimation()
	{
		_isLocked = true;

		// アニメーションの再生
		_tweenScale.enabled = true;
		_tweenRotation.enabled = true;
		_tweenColor.enabled = true;

		// 存在してほしくないときは、ターゲットを削除する
		// 削除を検知したときは、以後の処理を行わない
		if (DeleteTargetIfNeeded ()) {
			return;
		}

		// 削除と検知しなかった場合は、ロックされたことを知らせるSEを鳴らす
		SEManager.Instance.PlaySE ("SE_TargetSelected");
	}

	/// <summary>
	/// ロックした敵を指定する
	/// 
	/// 呼び出し元：
	/// TargetManager
	/// </summary>
	/// <param name="enemyObject">指定する敵</param>
	public void SetTargetedEnemy(GameObject enemyObject)
	{
		// The Enemy is looked up in the object's parents and children. A missing or dead enemy
		// leaves the marker unattached, green and tweening toward yellow, while a live one draws
		// it red with a red tween target.
		_targetedEnemy = null;

		// 敵が存在し、敵が有効なら、ロックした敵に指定する
		if (enemyObject && enemyObject.GetComponentInParentAndChildren<Enemy> ().IsAlive) {
			_targetedEnemy = enemyObject.GetComponentInParentAndChildren<Enemy> ();
		}

		// 敵がロックを指定されていたかの判定結果
		_isTargetedEnemy = _targetedEnemy != null;
		GetComponent<UISprite> ().color = _targetedEnemy ? _lockedEnemyColor : _nomalColor;

		_tweenColor.to = _targetedEnemy ? _lockedEnemyColor : _lockedColor;

		// 現在の色を取得
		_tweenColor.from = GetComponent<UISprite>().color;

		// ロックした敵を追跡する
		ChaiseEnemy();
	}

	/// <summary>
	/// 指定したものと同じであるかの判定
	/// </summary>
	/// <returns>Trueならば、指定した敵がロックした敵と一致する</returns>
	/// <param name="enemy">指定した敵</param>
	public bool isMatchesForTargetedEnemy(Enemy enemy)
	{
		return _targetedEnemy == enemy;
	}

	/// <summary>
	/// UIボタンのひとつ
	/// ターゲットに触れたときに呼び出される
	/// </summary>
	/// <param name="pressed"></param>
	private void OnPress(bool pressed)
	{
		TargetManager.Instance.DeleteTarget (gameObject);

		SEManager.Instance.PlaySE ("SE_TargetDiscovered");
	}
}
