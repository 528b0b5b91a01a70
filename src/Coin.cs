/*
 * Coins carry a value type that picks their body and trail materials. A coin is collected either
 * by a player-layer trigger or by a direct AddCoin call from MoveCoin. AddCoin removes its shadow
 * and plays a pickup sound whose pitch rises with the current streak. It then spawns a particle
 * burst tinted to the coin, credits either the stored coin total or the round total, and
 * deactivates the coin so CoinPool can reuse it. Init must run each time a pooled coin is reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    /// <summary>
    /// SE_DELAY is zero, so the delay serialCount * SE_DELAY is always zero and the sound plays at
    /// once.
    /// </summary>
    private const float SE_DELAY           = 0f;
    private const float SE_PITCH_DEFULT    = 1f;
    private const float SE_PITCH_MAX       = 1.1f;
    /// <summary>
    /// Pitch rises by SE_PITCH_ADD_VALUE per coin in the streak, starting at SE_PITCH_DEFULT and
    /// capped at SE_PITCH_MAX. For example, 20 in a row gives 1.04, and the cap of 1.1 is reached
    /// at 50.
    /// </summary>
    private const float SE_PITCH_ADD_VALUE = 0.002f;

    public enum CoinType
    {
        Gold   = 0,
        Green  = 1,
        Blue   = 2,
        Red    = 3,
        Bronze = 4,
        Silver = 5,
        Black  = 6,
    }

    /// <summary>
    /// Each type is worth ten times the one before, from Gold at 1 to Black at 1000000. CoinPool
    /// breaks an amount into these denominations.
    /// </summary>
    public static readonly Dictionary<CoinType, int> COIN_PRICE_DICT = new Dictionary<CoinType, int>()
    {
        { CoinType.Gold,        1 },
        { CoinType.Green,       10 },
        { CoinType.Blue,        100 },
        { CoinType.Red,         1000 },
        { CoinType.Bronze,      10000 },
        { CoinType.Silver,      100000 },
        { CoinType.Black,       1000000 },
    };

    [SerializeField]
    private CoinType _price;

    [SerializeField]
    private Material _goldMaterial;
    [SerializeField]
    private Material _greenMaterial;
    [SerializeField]
    private Material _blueMaterial;
    [SerializeField]
    private Material _redMaterial;
    [SerializeField]
    private Material _bronzeMaterial;
    [SerializeField]
    private Material _silverMaterial;
    [SerializeField]
    private Material _blackMaterial;

    [SerializeField]
    private TrailRenderer _trail;
    [SerializeField]
    private Material _goldTrailMaterial;
    [SerializeField]
    private Material _greenTrailMaterial;
    [SerializeField]
    private Material _blueTrailMaterial;
    [SerializeField]
    private Material _redTrailMaterial;
    [SerializeField]
    private Material _bronzeTrailMaterial;
    [SerializeField]
    private Material _silverTrailMaterial;
    [SerializeField]
    private Material _blackTrailMaterial;

    public int Price => (int)_price;


    /// <summary>
    /// Set by the first player trigger and cleared by Init. A coin touched by several player
    /// colliders is therefore counted once per activation.
    /// </summary>
    private bool _isCollided;

    /// <summary>
    /// Called by the editor on inspector changes and by Init at run time. Gold is the starting
    /// value, so any type without a branch keeps the gold body and trail materials.
    /// </summary>
    private void OnValidate()
    {
        // inspecter上で値を変更したときに呼ばる
        var material      = _goldMaterial;
        var trailMaterial = _goldTrailMaterial;
        if (_price == CoinType.Green)
        {
            material = _greenMaterial;
            trailMaterial = _greenTrailMaterial;
        }
        else if (_price == CoinType.Blue)
        {
            material = _blueMaterial;
            trailMaterial = _blueTrailMaterial;
        }
        else if (_price == CoinType.Red)
        {
            material = _redMaterial;
            trailMaterial = _redTrailMaterial;
        }
        else if (_price == CoinType.Bronze)
        {
            material = _bronzeMaterial;
            trailMaterial = _bronzeTrailMaterial;
        }
        else if (_price == CoinType.Silver)
        {
            material = _silverMaterial;
            trailMaterial = _silverTrailMaterial;
        }
        else if (_price == CoinType.Black)
        {
            material = _blackMaterial;
            trailMaterial = _blackTrailMaterial;
        }
        
        _trail.material = trailMaterial;
        
        gameObject.SetMaterial(material, false);
    }

    /// <summary>
    /// The order matters: the collected flag is cleared, the new type's materials are applied, and
    /// only then is the motion restarted in MoveCoin.
    /// </summary>
    public void Init(CoinType priceType)
    {
        _isCollided = false;
        _price = priceType;
        OnValidate();
        GetComponent<MoveCoin>().Init();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the player layer collect a coin.
        if (other.gameObject.layer != LayerNo.PLAYER)
        {
            return;
        }

        if (_isCollided)
        {
            return;
        }
        _isCollided = true;

        AddCoin(false);
    }

    public void AddCoin(bool isReward)
    {
        // The shadow is removed here because the coin is deactivated at the end of this method.
        GameManager.Instance.ShadowProjector.DeleteShadow(gameObject);

        var serialCount = GameManager.Instance.GetSerialCoinCount();
        var pitch = Mathf.Min(SE_PITCH_DEFULT + (serialCount * SE_PITCH_ADD_VALUE), SE_PITCH_MAX);
        SEManager.Instance.PlaySE("SE_GetCoin", serialCount * SE_DELAY, pitch);

        var effect = GameManager.Instance.GetEffect("GetCoinEffect", transform.position, Quaternion.identity);
        var particleList = effect.GetComponentsInChildren<ParticleSystem>();
        foreach (var particle in particleList)
        {
            // Each particle system takes the coin material's color, so the burst matches the coin
            // type.
            particle.startColor = gameObject.GetComponent<Renderer>().material.color;
        }

        // Reward coins go to the stored coin total and refresh the result label. Round coins go to
        // the round's acquired count.
        if (isReward)
        {
            GameDataManager.Instance.AddHaveCoin(COIN_PRICE_DICT[_price]);
            ResultUIManager.Instance.UpdateTopLabelUI(true);

            // Reward effects go on the PRIOR_TO_UI layer and round effects on BEHIND_MAIN, so each
            // shows on its own camera.
            effect.SetLayer(LayerNo.PRIOR_TO_UI, true);
        }
        else
        {
            GameManager.Instance.AddAcquiredCoin(COIN_PRICE_DICT[_price]);

            effect.SetLayer(LayerNo.BEHIND_MAIN, true);            
        }
        
        // Deactivating frees the coin, because CoinPool treats any inactive pooled coin as
        // available.
        gameObject.SetActive(false);
    }
}
