/*
 * Steers a spawned coin by setting its rigidbody velocity every frame. The coin bursts in a random
 * direction and then curves toward a target. Round coins head for the player; reward coins on the
 * PRIOR_TO_UI layer head for the result coin label. The coin is also collected when the round
 * timer runs out, or when the Result state it spawned in ends. Coin.Init calls Init each time a
 * coin is reused.
 */
using UnityEngine;

public class MoveCoin : MonoBehaviour
{
    private const float INITIAL_SPEED_RANGE = 100f;
    private const float DIRECTION_RATE_ADD_VALUE = 0.005f;
    private const float ACCELERATION_MIN          = 0.1f;
    private const float ACCELERATION_MAX          = 0.5f;
    private const float SPEED_MAX                 = 20f;
    private const float ROTATION_TIME_MIN         = 0.1f;
    private const float ROTATION_TIME_MAX         = 0.5f;

    private const float VANISH_RANGE              = 0.6f;


    private Coin _coin;
    private Rigidbody _rigidbody;
    private TypeData.GameStateType _gameStateType;


    private Vector3   _initialSpeed;
    private float _directionRate = 0.5f;
    private float _acceleration  = 0.1f;
    private float _speed         = 3f;


    void Awake()
    {
        _coin = GetComponent<Coin>();
        _rigidbody = GetComponent<Rigidbody>();
    }

    public void Init()
    {
        // The state at spawn time decides which of the end-of-state checks in Update applies.
        _gameStateType = GameManager.Instance.StateMachine.CurrentState;
        _directionRate = 0.5f;
        _speed = 3f;

        float time = Random.Range(ROTATION_TIME_MIN, ROTATION_TIME_MAX);
        var tweenRotation = TweenRotation.Begin(gameObject, time, Quaternion.Euler(new Vector3(90, 180, 0)));
        tweenRotation.style = UITweener.Style.Loop;

        _rigidbody.velocity = Vector3.zero;
        // x ranges over ±100 and y over 0 to 100, so the burst never points downward. Only its
        // direction is used.
        _initialSpeed       = new Vector3(Random.Range(-INITIAL_SPEED_RANGE, INITIAL_SPEED_RANGE), Random.Range(0f, INITIAL_SPEED_RANGE), 0);

        _acceleration       = Random.Range(ACCELERATION_MIN, ACCELERATION_MAX);
    }

    void Update()
    {
        if (!_rigidbody) 
        {
            return;
        }

        if (_gameStateType == TypeData.GameStateType.PlayingGame && GameManager.Instance.GetGameTime() <= 0f)
        {
            _coin.AddCoin(false);
            return;
        }

        if (_gameStateType == TypeData.GameStateType.Result && _gameStateType != GameManager.Instance.StateMachine.CurrentState)
        {
            _coin.AddCoin(true);
            return;
        }

        var target = Vector3.zero;
        if (gameObject.layer == LayerNo.PRIOR_TO_UI)
        {
            var targetUIPosFromUiCamera = CommonUIManager.Instance.UICamera.WorldToViewportPoint(ResultUIManager.Instance.CoinLabel.gameObject.transform.position);
            // The viewport depth is set to the negated camera z. For a camera at z -10 looking
            // along +z, the label lands on the plane z 0 in the prior-to-UI camera's world.
            targetUIPosFromUiCamera.z = -CommonUIManager.Instance.PriorToUICamera.transform.position.z;
            target = CommonUIManager.Instance.PriorToUICamera.ViewportToWorldPoint(targetUIPosFromUiCamera);

            if (Vector3.Distance(target, this.transform.position) <= VANISH_RANGE)
            {
                _coin.AddCoin(true);
                return;
            }
        }
        else
        {
            target = GameManager.Instance.Player.transform.position;
        }
        

        var targetDirection = CommonCalculator.GetDirection(transform.position, target);

        // The blend weight starts at 0.5 and grows by 0.005 per frame, so after 100 frames the
        // coin heads straight for the target. Speed grows from 3 by 0.1 to 0.5 per frame up to 20;
        // at 0.1 that takes 170 frames.
        var direction = ((_initialSpeed.normalized * (1 - _directionRate)) + (targetDirection.normalized * _directionRate));
        _directionRate  = Mathf.Min(_directionRate + DIRECTION_RATE_ADD_VALUE, 1f);
        _speed          = Mathf.Min(_speed + _acceleration, SPEED_MAX);
        // Scales the direction to exactly _speed in length, then zeroes z so the coin moves only
        // in the play plane.
        direction      *= (_speed / direction.magnitude);
        direction.z = 0;

        _rigidbody.velocity = direction;

        transform.setPositionZ(ValueData.Z_POSITION);
    }
}
