/*
 * Drives one pooled effect instance whose first child holds all its visuals. Init rewinds the
 * position and scale tweens and emits the particle emitters. Update hides that child after
 * _duration seconds, and EffectObjectPool reads a hidden child as a free copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour
{
    [SerializeField]
    private float    _duration;

    private float    _time;
    private GameObject _effect;

    private List<TweenPosition> _tweenPostionList;
    private List<TweenScale>    _tweenScaleList;
    private List<ParticleEmitter> _particleEmitterList;

    public bool Enabled => _effect.activeSelf;

    void Awake()
    {
        // Activating or hiding this child switches the whole effect on or off, and Enabled reports
        // its state.
        _effect = transform.GetChild(0).gameObject;

        _tweenPostionList  = new List<TweenPosition>(transform.GetComponentsInChildren<TweenPosition>());
        _tweenScaleList    = new List<TweenScale>(transform.GetComponentsInChildren<TweenScale>());
        _particleEmitterList = new List<ParticleEmitter>(transform.GetComponentsInChildren<ParticleEmitter>());
    }

    public void Init()
    {
        // Restarts the timer, so a copy taken while still running gets its full duration again.
        _time = 0;

        _effect.SetActive(true);

        foreach (var tweenPosition in _tweenPostionList)
        {
            tweenPosition.gameObject.transform.localPosition = tweenPosition.from;
            tweenPosition.enabled = true;
            tweenPosition.ResetToBeginning();
        }

        foreach (var tweenScale in _tweenScaleList)
        {
            tweenScale.transform.localScale = tweenScale.from;
            tweenScale.enabled = true;
            tweenScale.ResetToBeginning();
        }

        foreach (var particleEmitter in _particleEmitterList)
        {
            particleEmitter.Emit();
        }
    }

    public void Stop()
    {
        _effect.SetActive(false);
    }

    void Update()
    {
        if (!Enabled)
        {
            return;
        }

        _time += Time.deltaTime;

        // With a _duration of 0, the effect hides on the first Update after Init.
        if (_time >= _duration)
        {
            _effect.SetActive(false);
        }
    }
}
