/*
 * Pre-creates 120 inactive coins from Prefabs/Coin under this object. It turns an amount into
 * coins of the largest fitting denominations, activating one pooled coin for each. When no pooled
 * coin is inactive, a new one is created and kept, so the pool can only grow.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinPool : MonoBehaviour
{
    private const int POOL_NUM = 120;


    private List<GameObject> _pool;


    void Awake()
    {
        _pool = new List<GameObject>();

        for (int i = 0; i < POOL_NUM; i++)
        {
            _pool.Add(CreateCoin());
        }
    }

    public void EnableCoins(int price, Vector3 setPostion, bool isReward)
    {
        // This is a greedy split, and it assumes the types are indexed in declared order. For
        // example, 1234 gives one Red, two Blue, three Green and four Gold: ten coins. An amount
        // of zero or less spawns nothing.
        while (price > 0)
        {
            Coin.CoinType coinType = GetNearCoinType(price);
            EnableCoin(coinType, setPostion, isReward);
            price -= Coin.COIN_PRICE_DICT[coinType];
        }
    }

    private GameObject CreateCoin()
    {
        var newCoin = Instantiate(Resources.Load("Prefabs/Coin")) as GameObject;
        newCoin.transform.SetParent(transform);
        newCoin.SetActive(false);

        return newCoin;
    }

    private void EnableCoin(Coin.CoinType coinType, Vector3 setPostion, bool isReward)
    {
        GameObject freeCoin = null;
        // There is no break, so the last inactive coin in the list is the one used.
        foreach (var coin in _pool)
        {
            if (coin.activeSelf)
            {
                continue;
            }

            freeCoin = coin;
        }

        if (freeCoin == null)
        {
            freeCoin = CreateCoin();
            _pool.Add(freeCoin);
        }

        freeCoin.SetActive(true);
        freeCoin.GetComponent<Coin>().Init(coinType);
        freeCoin.transform.position = setPostion;
        
        // The PRIOR_TO_UI layer marks a reward coin, and MoveCoin uses it to fly to the result
        // counter; the COIN layer means a round coin.
        freeCoin.SetLayer(isReward ? LayerNo.PRIOR_TO_UI : LayerNo.COIN, false);

        GameManager.Instance.ShadowProjector.SetShadowTarget(freeCoin);
    }

    private Coin.CoinType GetNearCoinType(int price)
    {
        int maxNum = TypeData.GetTypeNum<Coin.CoinType>();
        Coin.CoinType resultCoinType = Coin.CoinType.Gold;
        // Scans from the highest index down and stops at the first type whose price is at most the
        // amount. If none fits, Gold is returned.
        for (int no = maxNum - 1; no >= 0; no--)
        {
            resultCoinType = TypeData.NoToType<Coin.CoinType>(no);
            if (price >= Coin.COIN_PRICE_DICT[resultCoinType])
            {
                break;
            }
        }

        return resultCoinType;
    }
}
