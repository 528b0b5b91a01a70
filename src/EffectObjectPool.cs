/*
 * Builds pools of effect copies from the children of a template object, keyed by child name, and
 * hands them out by name. The copy count comes from POOL_NUM_DICT, or is one for names not listed.
 * The template itself is destroyed shortly after copying. Get returns the first copy whose Effect
 * is not running, then moves and restarts it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectObjectPool : MonoBehaviour
{
    private static readonly Dictionary<string, int> POOL_NUM_DICT = new Dictionary<string, int>()
    {
        { "Attack1",  7 },  { "Attack2",  7 },  { "Attack3",  7 },
        { "EnemyAppearance",  12 },
        { "Jump", 3 },
        { "Destory", 12 },
        { "SmokeEffect", 6 },
        { "GetCoinEffect", 20 },
    };

    /// <summary>
    /// The delay in seconds before the template object is destroyed once the copies exist.
    /// </summary>
    private float CACHE_TIME = 0.1f;

    [SerializeField]
    private GameObject _orizinalEffects;

    private Dictionary<string, List<GameObject>> _pool;

    void Awake()
    {
        _pool = new Dictionary<string, List<GameObject>>();

        foreach (Transform originalEffect in _orizinalEffects.transform)
        {
            var copyNum = 1;
            if (POOL_NUM_DICT.ContainsKey(originalEffect.name))
            {
                copyNum = POOL_NUM_DICT[originalEffect.name];
            }

            var effectList = new List<GameObject>();
            for (int num = 0; num < copyNum; num++)
            {
                effectList.Add(CreateEffectCopy(originalEffect.gameObject));
            }

            _pool[originalEffect.name] = effectList;
        }

        Destroy(_orizinalEffects, CACHE_TIME);
    }

    private GameObject CreateEffectCopy(GameObject orizinalEffect)
    {
        var effect = Instantiate(orizinalEffect) as GameObject;
        // Instantiate adds a clone suffix to the name. Restoring the original name keeps it equal
        // to the pool key.
        effect.name = orizinalEffect.name;
        effect.transform.parent   = transform;
        effect.transform.position = orizinalEffect.transform.position;

        // Copies start stopped, so Get sees them as free.
        effect.GetComponent<Effect>().Stop();

        return effect;
    }

    public GameObject Get(string effectName, Vector3 postion, Quaternion rotation)
    {
        GameObject selectEffect = null;

        // A name with no pool throws KeyNotFoundException from the dictionary indexer.
        var list = _pool[effectName];
        foreach (var item in list)
        {
            if (!item.GetComponent<Effect>().Enabled)
            {
                selectEffect = item;
                break;
            }
        }

        if (selectEffect == null)
        {
            // When every copy is busy, coin effects restart the first copy instead of adding one,
            // which caps them at their pool size. Other effects get a new copy that stays in the
            // list, so those pools grow.
            if (effectName == "GetCoinEffect")
            {
                selectEffect = list[0];
            }
            else
            {
                selectEffect = CreateEffectCopy(list[0]);

                list.Add(selectEffect);
                Debug.Log(effectName + " : " + list.Count);
            }
        }

        selectEffect.transform.position = postion;
        selectEffect.transform.rotation = rotation;
        selectEffect.GetComponent<Effect>().Init();

        return selectEffect;
    }
}
