/*
 * Draws ground shadows for registered objects. SetShadowTarget finds the object's child tagged
 * CenterPoint and creates a hidden shadow sized from that child. Every frame, Update casts a ray
 * down onto the ground layer through each center. It places the shadow at the hit point, tilts it
 * to the surface and shrinks it as the object rises, and it hides the shadow when there is no hit
 * or the center is gone. Init and DeleteShadow destroy the shadows and drop their entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シャドウ投影クラス
/// </summary>
public class ShadowProjector : MonoBehaviour
{
    #region Cash
    /// <summary>
    /// 影とその対象を持つ構造体
    /// </summary>
    private struct ShadowSet
    {
        public GameObject Target;         //影の対象
        public GameObject TargetCenter;   //影の対象の中心
        public GameObject Shadow;         //影
        /// <summary>
        /// The initial rotation is kept so that AdjustShadow can replace only x and z and leave the
        /// prefab's y rotation as it was.
        /// </summary>
        public Vector3 ShadowInitialRotation; //影の回転
        /// <summary>
        /// It is captured after SetShadowTarget has scaled the shadow, so it already includes the
        /// target's size, and Update scales from it rather than from the prefab.
        /// </summary>
        public Vector3 ShadowInitialScale;    //影のスケール

        public ShadowSet(GameObject target, GameObject targetCenter, GameObject shadow)
        {
            Target = target;
            this.TargetCenter = targetCenter;
            this.Shadow = shadow;
            ShadowInitialRotation = shadow.transform.rotation.eulerAngles;
            ShadowInitialScale = shadow.transform.localScale;
        }
    }
    #endregion

    /// <summary>光線を飛ばす長さ</summary>
    private const float RAY_DISTANCE = 30;
    /// <summary>y座標に足す量</summary>
    private const float SHADOW_ADD_Y = 0.005f;
    /// <summary>影の大きさ</summary>
    private const float SHADOW_BASE_SCALE = 2;

    /// <summary>影のプレハブ</summary>
    [SerializeField]
    GameObject _shadowPrefab;

    /// <summary>影とその対象のリスト</summary>
    private List<ShadowSet> _shadowSetList = new List<ShadowSet>();

    /// <summary>光線の発射位置のずれ</summary>
    private readonly Vector3 RAY_START_POINT = new Vector3(0, 4, 0);

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Every shadow object is destroyed before the list is cleared, so a new round starts with
        // no shadows left behind.
        foreach (var shadowSet in _shadowSetList)
        {
            Destroy(shadowSet.Shadow);
        }
        _shadowSetList.Clear();
    }

    /// <summary>
    /// 影を表示する対象を指定する
    /// </summary>
    /// <param name="target">影を表示する物体</param>
    public void SetShadowTarget(GameObject target)
    {
        GameObject targetCenter = GetCenterObject(target);

        // Targets with no CenterPoint in their hierarchy get no shadow, and a message is logged.
        if (targetCenter == null)
        {
            Debug.Log(target.gameObject.name + "にCenterオブジェクトなし");
            return;
        }

        GameObject shadow = Instantiate(_shadowPrefab);
        shadow.name = target.name + "Shadow";
        shadow.transform.SetParent(this.transform, true);

        // Width and depth follow the center's x scale, so a center of scale 0.5 gives a shadow 1
        // wide, while y keeps the prefab's value.
        float shadowScale = targetCenter.transform.localScale.x * SHADOW_BASE_SCALE;
        shadow.transform.setLocalScaleX(shadowScale);
        shadow.transform.setLocalScaleZ(shadowScale);
        // The shadow stays hidden until Update's ray first finds ground.
        shadow.SetActive(false);

        ShadowSet shadowSet = new ShadowSet(target, targetCenter, shadow);
        _shadowSetList.Add(shadowSet);
    }

    /// <summary>
    /// centerオブジェクトを探す再帰関数
    /// </summary>
    /// <returns>正常時:centerの値,異常時:null</returns>
    private GameObject GetCenterObject(GameObject target)
    {
        // The search is depth-first and checks an object before its children, so the first tagged
        // object found in that order is used.
        if (target.tag == "CenterPoint")
        {
            return target.gameObject;
        }
        else
        {
            foreach (Transform child in target.transform)
            {
                GameObject result = GetCenterObject(child.gameObject);
                if (result)
                {
                    return result;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 影の位置と大きさを更新する
    /// </summary>
    private void Update()
    {
        foreach (var set in _shadowSetList)
        {
            // A destroyed center hides its shadow, but the entry stays until DeleteShadow or Init
            // removes it.
            if (!set.TargetCenter)
            {
                set.Shadow.SetActive(false);
                continue;
            }
            //ステージ判定を取得
            int stageMask = LayerMaskNo.GROUND;

            //光線の発射位置
            Vector3 bodyCenter = set.TargetCenter.transform.position + RAY_START_POINT;
            // The ray starts 4 units above the center and is aimed at it, and the hit can lie up
            // to 30 units away along that line.
            Vector3 targetPoint = set.TargetCenter.transform.position;

            Vector3 direction = CommonCalculator.GetDirection(bodyCenter, targetPoint).normalized;

            //光線を飛ばす
            RaycastHit hit;
            // Only colliders on the ground layer can be hit.
            if (Physics.Raycast(bodyCenter, direction, out hit, RAY_DISTANCE, stageMask))
            {
                //足元の距離が近いほど影を大きく
                float distance = Vector3.Distance(hit.point, set.TargetCenter.transform.position);
                // The scale shrinks by 20% for each unit between the center and the ground. At
                // distance 0 it is full size, at 2.5 it is half, and from 5 on it is zero.
                var scale = set.ShadowInitialScale * Mathf.Max((1f - distance * 0.2f), 0);
                set.Shadow.transform.localScale = scale;

                set.Shadow.SetActive(true);

                AdjustShadow(set, targetPoint, hit);
            }
            else
            {
                set.Shadow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 影を調整する
    /// </summary>
    /// <param name="shadowSet">調整したい影のセット</param>
    /// <param name="targetPoint">光線の対象地点</param>
    /// <param name="hit">当たったオブジェクトの情報</param>
    private void AdjustShadow(ShadowSet shadowSet, Vector3 targetPoint, RaycastHit hit)
    {
        Vector3 position = hit.point;
        // The shadow is lifted slightly so it sits just above the surface instead of inside it.
        position.y += SHADOW_ADD_Y;
        shadowSet.Shadow.transform.position = position;

        Vector3 rotation = shadowSet.ShadowInitialRotation;
        // Tilt comes from the surface normal. Flat ground, with normal (0,1,0), gives no tilt, and
        // a normal of (0.5,0.87,0) gives a z rotation of -45.
        rotation.x = hit.normal.z * 90;
        rotation.z = hit.normal.x * -90;
        shadowSet.Shadow.transform.rotation = Quaternion.Euler(rotation);
    }

    /// <summary>
    /// 指定したオブジェクトに対応する影を削除
    /// </summary>
    /// <param name="target">影を削除する対象</param>
    public void DeleteShadow(GameObject target)
    {
        // Only the first entry for the target is removed, and an unknown target does nothing.
        int deleteTargetNum = -1;
        for (int i = 0; i < _shadowSetList.Count; i++)
        {
            var set = _shadowSetList[i];

            if (set.Target == target)
            {
                deleteTargetNum = i;
                break;
            }
        }

        if (deleteTargetNum != -1)
        {
            Destroy(_shadowSetList[deleteTargetNum].Shadow);
            _shadowSetList.RemoveAt(deleteTargetNum);
        }
    }
}
